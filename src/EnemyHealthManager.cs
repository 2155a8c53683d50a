using UnityEngine;

/// <summary>
/// When health runs out, an enemy with currentEnemyNumber below 3 splits into two nextEnemy copies.
/// </summary>
public class EnemyHealthManager : MonoBehaviour
{
    public int health;
    private int currentHealth;
    public float currentEnemyNumber; //for level 2 behaviour.
    public EnemyController nextEnemy; //for level 2 behaviour
    public GameObject death;
	// Use this for initialization
	void Start ()
    {
        currentHealth = health;
	}
	
	void Update ()
    {
        // Death is checked in Update rather than in HurtEnemy, so several hits in one frame still
        // give a single death.
        if(currentHealth <= 0)
        {
            // The split stops only if each nextEnemy prefab has a higher currentEnemyNumber,
            // reaching 3 or more.
            if (currentEnemyNumber < 3) //if its enemy number is below 3, spawn two new ones in its stead
            {
                Instantiate(nextEnemy, transform.position, transform.rotation); //spawning them
                Instantiate(nextEnemy, transform.position, transform.rotation);
                Instantiate(death, transform.position, transform.rotation); //spawning a death particle
                Destroy(this.gameObject); //killing the enemy
                Debug.Log("Enemy has been killed, and two new ones have spawned");
            }
            else //otherwise it dies without spawning new ones.
            {
                Instantiate(death, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }
            
        }
	}
    public void HurtEnemy(int damage) //function called by the bullet to hurt it dependedign on the damage that the bullet does
    {
        currentHealth -= damage;
    }
}
