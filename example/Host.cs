// Plays the host's part of the engine: builds the game's three scenes in code, as the editor would
// have set them up, runs the frames and turns typed commands into keys, mouse moves and clicks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main, the tests and every scene builder share the static buttons map and the Engine's registry
/// of builders, so Register has to run before any scene is loaded by name.
/// </summary>
public static class Host
{
    /// <summary>The UI buttons of the running scene and the method each one is wired to.</summary>
    static readonly Dictionary<GameObject, System.Action> buttons = new Dictionary<GameObject, System.Action>();

    public static void Main()
    {
        Register();
        Engine.Load("Menu");
        System.Console.WriteLine("commands: key NAME, hold NAME N, mouse X Y, click, button NAME, wait N, show");
        // ReadLine gives null at the end of input, which ends the loop and the program.
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Both levels share one builder: Level 1 gets gamemode 1 without arrow turning, and Level 2
    /// gets gamemode 2 with it. Registering a name again replaces its builder.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Level 1", () => Level("Level 1", 1, false));
        Engine.Register("Level 2", () => Level("Level 2", 2, true));
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words. A blank line gives no words at all, so
        // FirstOrDefault yields null and the default branch reports it.
        string[] word = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        int frames = 1, x = 0, y = 0;
        KeyCode key = default;
        // The key name is matched ignoring case, so "key space" works; word[1] is parsed even for
        // commands that take no key, and there named goes unused.
        bool named = word.Length > 1 && System.Enum.TryParse(word[1], true, out key);
        switch (word.FirstOrDefault())
        {
            // A failed when guard drops through to default. key has no body of its own and shares
            // the hold body with frames still 1, so it is a one-frame hold.
            case "key" when named && word.Length == 2:
            case "hold" when named && word.Length == 3 && int.TryParse(word[2], out frames):
                Hold(key, frames);
                break;
            case "mouse" when word.Length == 3 && int.TryParse(word[1], out x) && int.TryParse(word[2], out y):
                // The move is taken against the old position before that is overwritten: from the
                // start at (640, 360), "mouse 1000 360" gives a move of (360, 0) for the one
                // frame.
                Input.mouseMove = new Vector3(x - Input.mousePosition.x, y - Input.mousePosition.y, 0);
                Input.mousePosition = new Vector3(x, y, 0);
                Engine.Step();
                break;
            case "click":
                // EndFrame clears the flag, so a click lasts exactly one frame.
                Input.click = true;
                Engine.Step();
                break;
            // The button's method runs before the frame. A name that is not found, is hidden or is
            // not wired in this scene makes Click false, and the command falls to unknown.
            case "button" when word.Length == 2 && Click(GameObject.Find(word[1])):
                Engine.Step();
                break;
            case "wait" when word.Length == 2 && int.TryParse(word[1], out frames):
                for (int i = 0; i < frames; i++)
                {
                    Engine.Step();
                }
                break;
            case "show":
                Show();
                break;
            default:
                System.Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// EndFrame empties held and pressed at every Step, so the key is added again each frame and
    /// only the first frame sees it as pressed; zero or fewer frames do nothing.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.held.Add(key);
            if (i == 0)
            {
                Input.pressed.Add(key);
                if (key == KeyCode.Return) // Submit clicks the selected button
                {
                    // The click happens before the frame is stepped; with nothing selected, Click
                    // just returns false.
                    Click(EventSystem.current.currentSelectedGameObject);
                }
            }
            Engine.Step();
        }
    }

    static bool Click(GameObject button)
    {
        // activeInHierarchy also rejects a button whose parent is hidden, such as Continue and
        // Menu while PauseScreen is off.
        if (button == null || !button.activeInHierarchy || !buttons.TryGetValue(button, out System.Action onClick))
        {
            return false;
        }
        onClick();
        return true;
    }

    static void Show()
    {
        Camera camera = Object.FindObjectOfType<Camera>();
        System.Console.WriteLine($"{Engine.sceneName}: timeScale {Time.timeScale}, camera {camera.transform.position} size {camera.orthographicSize:0.#####}, cursor {(Cursor.visible ? "visible" : "hidden")}, selected {EventSystem.current.currentSelectedGameObject?.name ?? "none"}");
        foreach (GameObject shown in Engine.Active())
        {
            Text text = shown.GetComponent<Text>();
            // Each active object shows its position, its z angle to one decimal and, if it has a
            // Text, the quoted text.
            System.Console.WriteLine($"  {shown.name} {shown.transform.position} {shown.transform.rotation.zAngle:0.#}°" + (text == null ? "" : $" \"{text.text}\""));
        }
    }

    static GameObject Make(string name, GameObject parent = null, string text = null)
    {
        var made = new GameObject(name);
        // Parenting matters for activeInHierarchy: a child of a hidden object is hidden too, and
        // Find skips it.
        made.transform.parent = parent?.transform;
        if (text != null)
        {
            made.AddComponent<Text>().text = text;
        }
        return made;
    }

    static Camera MainCamera()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -25);
        return camera;
    }

    static void Menu()
    {
        buttons.Clear();
        MainCamera();
        GameObject selection = Make("SelectionScreen");
        // While inactive, the selection screen's ModeSelection gets no Start or Update, and its
        // Endless and Precision children can't be found or clicked until it is shown.
        selection.active = false;
        Startgame game = Make("Startgame").AddComponent<Startgame>();
        game.delay = 1;
        game.zoomPower = 0.1f;
        game.gameObjects = Make("Title");
        game.MiniatureEnemies = Make("MiniatureEnemies");
        game.StartScreen = Make("StartScreen", null, "Press Space");
        game.SelectionScreen = selection;
        game.SelectionParticle = Make("SelectionParticle");
        ModeSelection modes = selection.AddComponent<ModeSelection>();
        modes.Endless = Make("Endless", selection);
        modes.Precision = Make("Precision", selection);
        buttons[modes.Endless] = game.ZoomInEndless;
        buttons[modes.Precision] = game.ZoomInPrecision;
    }

    static EnemyController Enemy(string name, bool parentEnemy, int health, int number, EnemyController nextEnemy, float radius, GameObject death)
    {
        // A prefab lives outside the scene, so it runs no scripts and takes no part in physics
        // until copies of it are made with Instantiate.
        GameObject enemy = GameObject.Prefab(name);
        enemy.tag = "Enemy";
        EnemyController controller = enemy.AddComponent<EnemyController>();
        controller.pushForce = 100;
        controller.damageToPlayer = 1;
        controller.shakeTime = 0.3f;
        controller.shakeAmount = 0.5f;
        controller.parentEnemy = parentEnemy;
        controller.countdownTime = 1;
        EnemyHealthManager healthManager = enemy.AddComponent<EnemyHealthManager>();
        healthManager.health = health;
        healthManager.currentEnemyNumber = number;
        healthManager.nextEnemy = nextEnemy;
        healthManager.death = death;
        enemy.AddComponent<Rigidbody2D>().radius = radius;
        return controller;
    }

    static void Level(string name, int gamemode, bool arrowTurning)
    {
        buttons.Clear();
        GameObject death = GameObject.Prefab("Death");
        death.AddComponent<ParticleController>().lifeTime = 1;
        // Built from last to first because each enemy's nextEnemy must already exist: Enemy1
        // (health 2, radius 0.5) leads to Enemy2 and then to Enemy3, whose nextEnemy is null; all
        // three share the one Death prefab.
        EnemyController enemy3 = Enemy("Enemy3", true, 1, 3, null, 0.25f, death);
        EnemyController enemy2 = Enemy("Enemy2", true, 1, 2, enemy3, 0.35f, death);
        EnemyController enemy1 = Enemy("Enemy1", false, 2, 1, enemy2, 0.5f, death);
        ParticleController spawn = GameObject.Prefab("SpawnParticle").AddComponent<ParticleController>();
        spawn.lifeTime = 1;
        spawn.spawnParticle = true;
        spawn.enemyToSpawn = enemy1;
        spawn.particleToSpawn = death.GetComponent<ParticleController>();
        BulletController bullet = GameObject.Prefab("Bullet").AddComponent<BulletController>();
        bullet.speed = 10;
        bullet.lifeTime = 2;
        bullet.damage = 1;
        bullet.pointsToAdd = 10;
        bullet.pointsToTake = -1;
        bullet.shakeTime = 0.1f;
        bullet.shakeAmount = 0.1f;
        bullet.gameObject.AddComponent<Rigidbody2D>().radius = 0.1f;

        MainCamera().gameObject.AddComponent<CameraController>();
        GameObject player = Make("Player");
        player.tag = "Player";
        GunRotation gun = player.AddComponent<GunRotation>();
        gun.bullet = bullet;
        gun.firepoint = player.transform;
        gun.turningSpeed = 3;
        gun.offSet = -90;
        gun.startDelay = 1;
        gun.arrowTurning = arrowTurning;
        PlayerController movement = player.AddComponent<PlayerController>();
        movement.moveSpeed = 5;
        movement.startDelay = 1;
        player.AddComponent<ScoreManager>().scoreText = Make("Score", null, "").GetComponent<Text>();
        PlayerHealthManager health = player.AddComponent<PlayerHealthManager>();
        health.health = 3;
        health.death = death;
        player.AddComponent<Rigidbody2D>().radius = 0.5f;

        GameObject canvas = Make("Canvas");
        CanvasManager screens = canvas.AddComponent<CanvasManager>();
        screens.gameOverText = Make("GameOverText", canvas, "Game Over");
        screens.pauseScreen = Make("PauseScreen", canvas, "Paused");
        screens.Player = player;
        // Continue and Menu are children of PauseScreen, so they are active, selectable and
        // clickable only while it is shown.
        screens.ContinueButton = Make("Continue", screens.pauseScreen);
        screens.MenuButton = Make("Menu", screens.pauseScreen);
        screens.levelToLoad = name;
        health.canvas = canvas;

        GameHandler handler = Make("GameHandler").AddComponent<GameHandler>();
        handler.Gamemode = gamemode;
        handler.enemySpawnDelay = 5;
        handler.TimeTillQuad = Make("TimeTillQuad", canvas, "").GetComponent<Text>();
        handler.spawnParticles = spawn;
        buttons[screens.ContinueButton] = screens.Continue;
        // The pause screen's Menu button is wired to GameHandler.MainMenu, not to a CanvasManager
        // method.
        buttons[screens.MenuButton] = handler.MainMenu;
        // Only gamemode 1 starts with enemies: four copies of the Enemy1 prefab at (±4, ±2).
        // Gamemode 2 starts with none.
        if (gamemode == 1)
        {
            foreach (Vector3 at in new[] { new Vector3(4, 2, 0), new Vector3(-4, 2, 0), new Vector3(4, -2, 0), new Vector3(-4, -2, 0) })
            {
                Object.Instantiate(enemy1, at, Quaternion.identity);
            }
        }
    }
}
