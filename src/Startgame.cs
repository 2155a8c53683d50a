using UnityEngine;

/// <summary>
/// Runs the start screen, the mode choice and the zoom-in, then loads the chosen level after delay.
/// </summary>
public class Startgame : MonoBehaviour
{
    public bool startZoom;
    public float delay;
    private bool startDelay;
    private Camera mainCam;
    public GameObject SelectionParticle;
    public GameObject gameObjects;
    public GameObject MiniatureEnemies;
    public GameObject StartScreen;
    public GameObject SelectionScreen;
    public float zoomPower = 0.1f;
	// Use this for initialization

	void Start ()
    {
        mainCam = FindObjectOfType<Camera>();
        // Resets the camera size, since GameHandler's zoom out leaves it at 30 or more when
        // returning to the menu.
        mainCam.orthographicSize = 5;
	}
    // Update is called once per frame

    void Update()
    {
        if (startDelay == true)
        {
            delay -= Time.deltaTime;
            if (delay <= 0)
            {
                // Which level loads depends on whether MiniatureEnemies is active, which is set by
                // the chosen zoom button.
                if (MiniatureEnemies.active == true) //then we are going to the precision level
                {
                    Application.LoadLevel("Level 1");
                }
                else // we're loading to the endless level
                {
                    Application.LoadLevel("Level 2");
                }
            }
        }
        if (startZoom == true)
        {
            mainCam.orthographicSize -= zoomPower; 
            // zoomPower shrinks by 0.00101 each frame, so from 0.1 it reaches zero after about 99
            // frames and then turns negative.
            zoomPower -= 0.00101f;//ease-out zoom
            // Below this the clamp ends the zoom; if zoomPower goes negative first, the size grows
            // and this is never reached.
            if (mainCam.orthographicSize < 0.01435f)
            {
                mainCam.orthographicSize = 0.01435f; //how deep back (in orthographic terms) should the camera go in the end of the start sequence.. takes a few million seconds to reach
                startDelay = true; //start delay before we can start the game. if we didnt have this we could just start it moving and start the game immeadiatly without this bool.
                gameObjects.active = false; //then we turn off all the game objects as they are not relevant to the start screen.
                startZoom = false; //it wont be a repeating process. but this will toggle the delay to be true for the beginning of the game.
            }
            
        }
        // Space keeps switching screens on every press, including after the selection screen is
        // already showing.
        if(Input.GetKeyDown(KeyCode.Space)) //for moving udpast the first screen.
        {
            StartScreen.active = false;
            SelectionScreen.active = true;
        }
    }
	public void ZoomInEndless () //if the player wants the endless mode it should disable miniature enemies and then activate zoom in.
    {
        startZoom = true;
        MiniatureEnemies.active = false;
        Cursor.visible = false;
    }
    public void ZoomInPrecision() //if the player selects precision mode, it should turn on miniature enemies and then activate zoom in.
    {
        startZoom = true;
        MiniatureEnemies.active = true;
        Cursor.visible = false;
    }

    

}
