using UnityEngine;

/// <summary>
/// Moves by the Horizontal and Vertical axes after a start delay.
/// </summary>
public class PlayerController : MonoBehaviour
{

    public float moveSpeed;
    private Camera mainCamera;
    public float bulletSpeed;
    public float startDelay;
    private bool canMove;
    // Use this for initialization
    void Start ()
    {
        mainCamera = FindObjectOfType<Camera>(); 

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (canMove == false)
        {
            startDelay -= Time.deltaTime;
            if (startDelay <= 0)
            {
                canMove = true;
            }
        }
        
        if (canMove == true)
        {
            // Either side of the test is true for any value, so movement always applies, and an
            // axis value of 0 moves nothing.
            if(Input.GetAxisRaw("Horizontal") > 0.5f || Input.GetAxisRaw("Horizontal") < 0.5f)
            {
                // moveSpeed is in units per second because it is scaled by Time.deltaTime.
                transform.Translate(new Vector3(Input.GetAxisRaw("Horizontal") * moveSpeed * Time.deltaTime, 0f, 0f)); //so that we can move right and left
            }
            if (Input.GetAxisRaw("Vertical") > 0.5f || Input.GetAxisRaw("Vertical") < 0.5f)
            {
                transform.Translate(new Vector3(0f, Input.GetAxisRaw("Vertical") * moveSpeed * Time.deltaTime, 0f)); //so that we can move up and down
            }
            else
            {
                transform.Translate(new Vector3(0f, 0f, 0f));
            }
        }
        
	}
}
