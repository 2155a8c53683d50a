using UnityEngine;

/// <summary>
/// Non-parent enemies launch on Start; parent enemies spin first and launch only after
/// countdownTime runs out.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public float pushForce;
    public float rotationTime;
    public float rotationValue;
    private bool rotate;
    private Camera mainCam;
    public int damageToPlayer;
    public float shakeTime;
    public float shakeAmount;
    public bool parentEnemy; //for level 2 beahaviour
    public float countdownTime; //for level 2 behaviour
    public bool countdown;
	// Use this for initialization
	void Start ()
    {
        // A random spin of 0 to 3 seconds at 10 degrees per frame gives parent enemies a random
        // launch direction.
        rotationTime = Random.Range(0f, 3f);
        rotationValue = Random.Range(0f, 360f);
        rotate = true;
        if(parentEnemy == false)
        {
            // Non-parent enemies get a random facing instead, since they launch immediately along
            // transform.up.
            transform.Rotate(Vector3.forward * rotationValue);
            StartGame();
        }
        else
        {
            countdown = true;
        }
        
        mainCam = FindObjectOfType<Camera>();

    }
    void OnCollisionEnter2D(Collision2D other) //if the enemy hits the player it should hurt the player and saids so to the player's healthmanager.
    {
        Debug.Log("enemy hit something");
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("Hit the player");
            other.gameObject.GetComponent<PlayerHealthManager>().HurtPlayer(damageToPlayer);
            mainCam.GetComponent<CameraController>().Shake(shakeTime, shakeAmount);
            Debug.Log("Told player to kill itself");
        }
    }
    void Update()
    {
        if(parentEnemy && rotate) //for level 2 behaviour. even if this enemy is the parent enemy
        {
            rotationTime -= Time.deltaTime;
            // The rate is per frame, not per second, so spin speed follows frame rate, which
            // GameHandler caps at 60.
            transform.Rotate(Vector3.forward * 10); //i didnt need to calculate the speed, so i just made it to rotate 10 degrees every frame. this ensures that the enemy never goes out of bounds.
            if (rotationTime <= 0)
            {
                rotate = false;
            }
        }
        if(countdown)
        {
            countdownTime -= Time.deltaTime; //countdown before enemy can start again after spawning from bullet
            if(countdownTime <= 0)
            {
                StartGame();
                // Clearing countdown keeps StartGame from adding force more than once.
                countdown = false;
                Debug.Log("told Parent to start the game");
            }
        }
    }
    public void StartGame() //this is called from Start for normal enemies, and by the countdown for parent enemies.
    {
        // The push is a single impulse-like force along the current facing, so the heading depends
        // on the rotation done before this call.
        GetComponent<Rigidbody2D>().AddForce(transform.up * pushForce);
    }
}
