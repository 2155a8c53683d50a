using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Owns pause, resume and restart after game over, and keyboard focus for the pause menu buttons.
/// </summary>
public class CanvasManager : MonoBehaviour
{
    public GameObject gameOverText;
    public GameObject pauseScreen;
    public GameObject Player;
    public GameObject ContinueButton;
    public GameObject MenuButton;
    private bool canRestart;
    private bool isPaused;
    public string levelToLoad;
	// Use this for initialization
	void Start ()
    {
        canRestart = false;
        gameOverText.SetActive(false);
        pauseScreen.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow)) //so that you can use the keyboard to navigate the pause menu. same with the menu button.
        {
            EventSystem.current.SetSelectedGameObject(ContinueButton);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            EventSystem.current.SetSelectedGameObject(MenuButton);
        }
        
        // Any mouse movement clears the keyboard selection so arrow focus and mouse hover do not
        // fight.
        if (Input.GetAxis("Mouse X") < 0) //so that when the mouse moves, the eventsystem reseases itself..
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse X") > 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse Y") < 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse Y") > 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }

        // Escape is ignored once game over has been reached, so the pause menu cannot open over
        // the game over text.
        if (Input.GetKeyDown(KeyCode.Escape) && isPaused == false && canRestart == false) //pause game here
        {
            pauseScreen.active = true;
            // A timeScale of 0 freezes everything driven by Time.deltaTime, including bullets,
            // spawns and the start delay.
            Time.timeScale = 0;
            isPaused = true; //true
            // pause() toggles rather than sets, so every pause must be matched by exactly one
            // resume call or the gun state inverts.
            Player.GetComponent<GunRotation>().pause(); //so that the player can only start aiming after the game has resumed. otherwise the gun would stay rotated from before it was paused.
            Cursor.visible = true; //for mouse aiming, if game is paused.
            EventSystem.current.SetSelectedGameObject(ContinueButton); //to navigate the gui
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isPaused == true && canRestart == false) //resume game here
        {
            pauseScreen.active = false;
            Time.timeScale = 1;
            isPaused = false; //false
            Player.GetComponent<GunRotation>().pause(); 
            Cursor.visible = false;
            EventSystem.current.SetSelectedGameObject(null);
        }

        if (canRestart == true && Input.GetKeyDown(KeyCode.Space))
        {
            // Only reachable after GameOverFunction has set canRestart, which is 1.5 seconds after
            // GameOver.
            Application.LoadLevel(levelToLoad);
        }
    }
    /// <summary>
    /// PlayerHealthManager calls this from Update, but it destroys itself the same frame so only
    /// one Invoke is queued.
    /// </summary>
    public void GameOver() //just so that it plays the game over screen after a 1.5 second delay.
    {
        Invoke("GameOverFunction", 1.5f);
    }
    void GameOverFunction() //so that the player can restart after the gameover
    {
        canRestart = true;
        gameOverText.SetActive(true);
    }
    /// <summary>
    /// Button handler that mirrors the Escape resume path, and must keep the same single pause()
    /// toggle.
    /// </summary>
    public void Continue()
    {
            pauseScreen.active = false;
            Time.timeScale = 1;
            isPaused = false; //false
            Player.GetComponent<GunRotation>().pause();
            Cursor.visible = false;
            EventSystem.current.SetSelectedGameObject(null);
    }
}
