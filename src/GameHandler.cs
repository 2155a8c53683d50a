using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the timed spawn mode, the spawn countdown label and the zoom out back to the menu.
/// </summary>
public class GameHandler : MonoBehaviour
{
    public bool zoomIn;
    public bool zoomOut;
    public Camera mainCam;
    public GameObject ParentEnemies; 
    public float Gamemode;
    public float enemySpawnDelay;
    public float currentEnemySpawnDelay;
    public Text TimeTillQuad;
    public float startDelay;
    public ParticleController spawnParticles;
	// Use this for initialization
	void Start ()
    {
        mainCam = FindObjectOfType<Camera>();
        // Per-frame effects in this game, such as the 10 degree spin and 1 unit zoom steps, depend
        // on this cap.
        Application.targetFrameRate = 60; //to ensure fps stability on as many computers as possible.
        currentEnemySpawnDelay = enemySpawnDelay;
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (Gamemode == 2) //if the current game mode is on level 2, the countdown and spawning of new parents is activated
        {
            currentEnemySpawnDelay -= Time.deltaTime;
           
            if (currentEnemySpawnDelay <= 0)
            {
                // Spawn positions fall within x -8 to 8 and y -4.2 to 4.2.
                Vector3 ranPos = new Vector3(Random.Range(-8f, 8f), Random.Range(-4.2f, 4.2f), 0f); //new position for the enemy
                // Each spawn shrinks the delay by 1 percent, so 5 seconds becomes about 3.0 after
                // 50 spawns; it never reaches zero.
                enemySpawnDelay *= 0.99f; //slightly decrese the amount of time that it takes for a new enemy to be spawned. i know this function does not make sense, 
                currentEnemySpawnDelay = enemySpawnDelay; //i just wanted to test new functionalities in this so that i could learn a little bit more about the unity language.
                // The particle spawns the enemy itself when its lifeTime ends, via
                // ParticleController.
                Instantiate(spawnParticles, ranPos, Quaternion.identity); //play spawn particles and create an enemy
            }
        }
        // Rounds to two decimals, so 3.14159 is shown as 3.14.
        TimeTillQuad.text = "" + Mathf.Round(currentEnemySpawnDelay * 100f) / 100f; //so that it there would be two decimals

        startDelay -= Time.deltaTime;

        if (zoomIn) //not in use atm. this is for the startscreen, that starts zoomed out and should be calling this function when it wants to start.
        {
            mainCam.orthographicSize -= 1f;
            if (mainCam.orthographicSize <= 5)
            {
                mainCam.orthographicSize = 5;
                zoomIn = false;
            }
        }
        if(zoomOut) //is called by the pause menu if the player wants to return to the title screen.
        {
            // Grows 1 unit per frame, so zooming from 5 to 30 takes about 25 frames before the
            // menu loads.
            mainCam.orthographicSize += 1f;
            if (mainCam.orthographicSize >= 30)
            {
                Application.LoadLevel("Menu");
            }
        }
    }
    public void MainMenu() //i know its called Main Menu, but its for toggling the zoomOut bool on and off.
    {
        // timeScale is reset because this is called from the pause menu, while the game is frozen.
        Time.timeScale = 1;
        zoomOut = true;
    }
}
