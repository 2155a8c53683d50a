using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each shot costs pointsToTake when it spawns and earns pointsToAdd when it hits an enemy, so
/// pointsToTake is expected to be negative for the spawn to act as a cost.
/// </summary>
public class BulletController : MonoBehaviour
{
    public int pointsToAdd;
    public int pointsToTake;
    public float speed;
    public float lifeTime;
    public int damage;
    public GameObject thePlayer;
    public Camera mainCam;
    public float shakeTime;
    public float shakeAmount;
	// Use this for initialization
	void Start ()
    {
        mainCam = FindObjectOfType<Camera>();

        thePlayer = GameObject.Find("Player");
        // The spawn cost is skipped only when the player is gone or the score is exactly zero, so a
        // negative score is still charged.
        if (thePlayer == null || thePlayer.GetComponent<ScoreManager>().currentScore == 0) //in case that the player is already at 0 points it shouldnt draw from the player and just wont draw any points
        {
            Debug.Log("player had no points, can't draw any points from the player");
        }
        else //otherwise if it has points, it should draw.
        {
            thePlayer.GetComponent<ScoreManager>().AddPoints(pointsToTake);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Moves along the bullet's own up axis, which is the firepoint rotation it was spawned
        // with.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        // With lifeTime 2 and a 60 fps frame time of about 0.0167, the bullet is removed after
        // roughly 120 frames.
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
	}
    void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("hit something");
        if (other.gameObject.tag == "Enemy") //if it hits an enemy
        {
            Debug.Log("hit an enemy");
            if (thePlayer == null)
            {
                Debug.Log("thePlayer == null");
            }
            else
            {
                thePlayer.GetComponent<ScoreManager>().AddPoints(pointsToAdd); //gives points to the player
            }
            other.gameObject.GetComponent<EnemyHealthManager>().HurtEnemy(damage); //hurts the enemy that it collided with
            mainCam.GetComponent<CameraController>().Shake(shakeTime, shakeAmount); //gives the camera a little shake.
            Debug.Log("told enemy to kill itself");
            // Destroying after the hit makes each bullet score and damage at most one enemy.
            Destroy(gameObject);
        }
    }
}
