using UnityEngine;

/// <summary>
/// Health is applied in Update, so damage taken in one frame leads to a single game over.
/// </summary>
public class PlayerHealthManager : MonoBehaviour
{
    public int health;
    private int currentHealth;
    public GameObject death;
    public GameObject canvas; //for the death screen
	// Use this for initialization
	void Start ()
    {
        currentHealth = health;
	}
	
	// Update is called once per frame
	void Update () //runs the player's death screen when it is called
    {
        if(currentHealth <= 0)
        {
            // Must run before Destroy, since the canvas Invoke outlives this object.
            canvas.GetComponent<CanvasManager>().GameOver();//activates gameover screen and invokes it after a second so that the player can see that it has died and the gameover screen.
            Instantiate(death, transform.position,transform.rotation); //plays death particles on itsel.
            Destroy(this.gameObject); //then destroys itself.
        }
	}
    public void HurtPlayer(int damageToPlayer)
    {
        currentHealth -= damageToPlayer;
    }
}
