using UnityEngine;

/// <summary>
/// Aims the turret by arrow keys or mouse and fires bullets, gated by a start delay and the pause
/// toggle.
/// </summary>
public class GunRotation : MonoBehaviour
{
    public bool isFiring;
    public BulletController bullet;
    public Transform firepoint;
    public bool arrowTurning;
    public float turningSpeed;
    private Camera mainCam;
    public float offSet;
    public float bulletSpeed;
    public float startDelay;
    public bool canMove;
    public bool isPaused;
    public bool startDelayBool;
    
    // Use this for initialization
    void Start ()
    {
        mainCam = FindObjectOfType<Camera>();
        canMove = false;
        startDelayBool = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // isPaused is flipped only by pause(), which CanvasManager calls once on each pause and
        // once on each resume.
        if(isPaused == true) //so that the player cannot manipulate the gun when the game is paused
        {
            canMove = false;
        }
        // Once the start delay has ended, unpausing gives back control straight away.
        if(isPaused == false && startDelayBool == false) //so that the player cannot mnipulate the gun at the beginning of the game, so that the knockback of the first enemies will launch it away.
        {
            canMove = true;
        }

        // The start delay counts down only while startDelayBool is true, so it runs once per scene
        // load.
        if (canMove == false && startDelayBool == true) // start delay. 
        {
            startDelay -= Time.deltaTime;
            canMove = false;
            if (startDelay <= 0)
            {
                canMove = true;
                startDelayBool = false;
            }
        }
        if(canMove == true)
        {
            if (arrowTurning == true) //if horizontal is turned on
            {
                if (Input.GetKey(KeyCode.LeftArrow)) //rotate left
                {
                    // turningSpeed is in degrees per frame, not per second.
                    transform.Rotate(new Vector3(0, 0, turningSpeed));
                }
                if (Input.GetKey(KeyCode.RightArrow)) /// rotate right
                {
                    transform.Rotate(new Vector3(0, 0, -turningSpeed));
                }
            }
            else //if arrowturning is false and we are using the mouse to turn around
            {
                // Assumes an orthographic camera; the z of the result does not matter because only
                // x and y reach Atan2.
                Vector3 difference = mainCam.ScreenToWorldPoint(Input.mousePosition) - transform.position; //calculation
                difference.Normalize(); //normalizing the difference vector to the "normal"

                float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg; //more claculations
                // offSet lines the sprite's up axis up with the aim angle, since Atan2 gives 0 for
                // the +x direction.
                transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ + offSet); //setting the rotation of the object object.
            }
        
            if (arrowTurning == true) //shooting with spacebar if horizontalmodeturning is on.
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // Firing is not rate limited, so each key press costs a shot through
                    // BulletController.
                    Instantiate(bullet, firepoint.position, firepoint.rotation);
                    Debug.Log("fired bullet");
                }
            }
            else if (Input.GetMouseButtonDown(0)) //shoot with left mouse button.
            {
                Instantiate(bullet, firepoint.position, firepoint.rotation);
                Debug.Log("fired bullet");
            }
        }
    }
    /// <summary>
    /// Toggle, not set: calling it twice in a row leaves the state unchanged.
    /// </summary>
    public void pause()
    {
        if(isPaused == false)
        {
            isPaused = true;
        }
        else
        {
            isPaused = false;
        }
    }
}
