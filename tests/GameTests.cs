/*
 * Each test registers the host's builders, loads a scene and plays it with the same typed commands
 * as the console host, then checks active objects, statics and script fields. Frame counts rest on
 * the stub's fixed step of 1/60 s, so a wait of 60 is one second of game time, and tests wait 61
 * frames to get past a start delay of 1. Statics that a load does not reset, such as
 * Time.timeScale and Cursor.visible, are set by the tests that depend on them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Each test loads a scene through the example's builders and plays it with typed commands.</summary>
public class GameTests
{
    static void Load(string scene)
    {
        // Pausing leaves timeScale at 0 and Engine.Load does not reset it, so without this a test
        // following a paused one would start frozen.
        Time.timeScale = 1;
        Host.Register();
        Engine.Load(scene);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// GameObject.Find skips hidden objects, so Assert.Null on Find means hidden or destroyed.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static int Count(string name) => Engine.Active().Count(g => g.name == name);
    static float Angle(string name) => Find(name).transform.rotation.zAngle;
    static float Speed(Rigidbody2D body) => System.MathF.Sqrt(body.velocity.x * body.velocity.x + body.velocity.y * body.velocity.y);
    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    /// <summary>An enemy of the scene's own prefabs, number 1 to 3, placed in the running scene.</summary>
    static EnemyHealthManager Place(int number, float x, float y)
    {
        // The spawn particle holds the Enemy1 prefab, and each step down nextEnemy goes one number
        // higher, so number 1 takes no step and number 3 takes two.
        EnemyController enemy = Find<GameHandler>("GameHandler").spawnParticles.enemyToSpawn;
        for (int i = 1; i < number; i++)
        {
            enemy = enemy.GetComponent<EnemyHealthManager>().nextEnemy;
        }
        return Object.Instantiate(enemy, new Vector3(x, y, 0), Quaternion.identity).GetComponent<EnemyHealthManager>();
    }

    /// <summary>Level 1 with its four enemies moved far out of the way.</summary>
    static void PrecisionWithoutEnemies()
    {
        Load("Level 1");
        foreach (GameObject enemy in Engine.Active().Where(g => g.tag == "Enemy"))
        {
            enemy.transform.position = new Vector3(0, 100, 0);
        }
    }

    static void KillPlayer()
    {
        // Three Enemy3 copies land on the player at the origin, one for each point of its health 3
        // against damageToPlayer 1; two frames let them touch.
        Place(3, 0, 0);
        Place(3, 0, 0);
        Place(3, 0, 0);
        Run("wait 2");
    }

    [Fact]
    public void MenuSelectsModesByKeysAndReturnClicksTheSelection()
    {
        Load("Menu");
        Run("key Space");
        Assert.Null(Find("StartScreen"));
        Assert.NotNull(Find("SelectionScreen"));
        Run("key UpArrow");
        Assert.Equal(Find("Endless"), Selected);
        Run("key DownArrow");
        Assert.Equal(Find("Precision"), Selected);
        Run("mouse 700 400");
        Assert.Null(Selected);
        // Return only clicks what is selected, so UpArrow first selects Endless again after the
        // mouse cleared the selection.
        Run("key UpArrow", "key Return");
        Assert.True(Find<Startgame>("Startgame").startZoom);
        Assert.Null(Find("MiniatureEnemies"));
    }

    [Theory]
    [InlineData("DownArrow", "Level 1")]
    [InlineData("UpArrow", "Level 2")]
    public void ModeZoomsInHidesTitleAndCursorThenLoadsItsLevel(string key, string level)
    {
        Load("Menu");
        Cursor.visible = true;
        Run("key Space", "key " + key, "key Return", "wait 100");
        Assert.Equal(0.01435f, Object.FindObjectOfType<Camera>().orthographicSize);
        Assert.Null(Find("Title"));
        Assert.False(Cursor.visible);
        Assert.Equal("Menu", Engine.sceneName);
        Run("wait 60");
        Assert.Equal(level, Engine.sceneName);
    }

    [Fact]
    public void PlayerMovesByKeysAfterItsStartDelay()
    {
        Load("Level 2");
        // Thirty frames stay inside the 60-frame start delay, so x stays 0. Thirty more frames end
        // it, and 60 frames of W at moveSpeed 5 cover about 5 units.
        Run("hold D 30");
        Assert.Equal(0, Find("Player").transform.position.x);
        Run("wait 30", "hold W 60");
        Assert.Equal(5, Find("Player").transform.position.y, 0.1f);
        Assert.Equal(0, Find("Player").transform.position.x);
    }

    [Fact]
    public void PrecisionGunFacesTheMouseAndClickFiresABulletThatExpires()
    {
        PrecisionWithoutEnemies();
        // Screen (1000, 360) maps to world (5, 0) at size 5, since (1000 - 640) / 360 * 5 = 5,
        // straight right of the player; Quaternion.Euler stores -90 degrees as 270.
        Run("wait 61", "mouse 1000 360", "click");
        Assert.Equal(270, Angle("Player"), 0.01f);
        Assert.Equal(270, Angle("Bullet(Clone)"), 0.01f);
        Run("wait 12");
        // At 270 degrees Transform.up is (1, 0), and 12 frames at speed 10 move 10 * 12 / 60 = 2
        // units.
        Assert.Equal(2, Find("Bullet(Clone)").transform.position.x, 0.1f);
        Run("wait 110");
        Assert.Null(Find("Bullet(Clone)"));
    }

    [Fact]
    public void EndlessGunTurnsByArrowsAndSpaceFires()
    {
        Load("Level 2");
        Run("wait 61", "hold LeftArrow 10");
        // Ten frames at turningSpeed 3 give 30 degrees; four frames back take off 12, leaving 18.
        Assert.Equal(30, Angle("Player"), 0.01f);
        Run("hold RightArrow 4", "key Space");
        Assert.Equal(18, Angle("Player"), 0.01f);
        Assert.Equal(18, Angle("Bullet(Clone)"), 0.01f);
    }

    [Fact]
    public void HitEarnsTenAndShotCostsOne()
    {
        Load("Level 2");
        Run("wait 61");
        Place(3, 0, 3);
        // Bullet and Enemy3 touch when their centres are closer than 0.1 + 0.25 = 0.35, which is
        // reached after about 16 frames at 1/6 unit a frame, within the 20 waited.
        Run("key Space", "wait 20");
        Assert.Equal(10, Find<ScoreManager>("Player").currentScore);
        // The second shot hits nothing and costs pointsToTake, so 10 - 1 = 9.
        Run("key Space", "wait 1");
        Assert.Equal("Score:9", Find<UnityEngine.UI.Text>("Score").text);
    }

    [Fact]
    public void BulletHitShakesCameraAndSplitsEnemyWhoseParticleExpires()
    {
        Load("Level 2");
        Run("wait 61");
        Place(2, 0, 3);
        // Against Enemy2 the contact distance is 0.1 + 0.35 = 0.45, so the bullet reaches it after
        // about 16 frames.
        Run("key Space", "wait 17");
        Assert.Null(Find("Bullet(Clone)"));
        Assert.NotEqual(new Vector3(0, 0, -25), Find("Main Camera").transform.position);
        Assert.Null(Find("Enemy2(Clone)"));
        Assert.Equal(2, Count("Enemy3(Clone)"));
        Assert.NotNull(Find("Death(Clone)"));
        Run("wait 61");
        Assert.Null(Find("Death(Clone)"));
    }

    [Fact]
    public void BulletFiredAsThePlayerDiesStillHurtsTheEnemyAndShakesTheCamera()
    {
        Load("Level 2");
        Run("wait 61");
        Place(3, 0, 3);
        Find<PlayerHealthManager>("Player").HurtPlayer(3);
        Run("key Space", "wait 17");
        Assert.Null(Find("Player"));
        Assert.Equal(0, Count("Enemy3(Clone)"));
        Assert.NotEqual(new Vector3(0, 0, -25), Find("Main Camera").transform.position);
    }

    [Fact]
    public void EnemiesReachingThePlayerEndTheGameAndSpaceRestarts()
    {
        Load("Level 2");
        Run("wait 1");
        Place(3, 0, 0);
        Run("wait 1");
        Assert.NotNull(Find("Player"));
        Assert.True(Find<CameraController>("Main Camera").shakeTimeCurrent > 0);
        KillPlayer();
        Assert.Null(Find("Player"));
        Assert.NotNull(Find("Death(Clone)"));
        Run("wait 95");
        Assert.NotNull(Find("GameOverText"));
        // CanvasManager's levelToLoad is Level 2, so the reload builds a fresh scene with a new
        // Player and no Death copies.
        Run("key Space");
        Assert.Equal("Level 2", Engine.sceneName);
        Assert.NotNull(Find("Player"));
        Assert.Null(Find("Death(Clone)"));
    }

    [Fact]
    public void EscapePausesAndEscapeOrContinueResumes()
    {
        Load("Level 2");
        Run("wait 61", "key Escape");
        Assert.NotNull(Find("PauseScreen"));
        // With timeScale 0, deltaTime is 0, so Engine.time and any pending Invoke stand still
        // while paused.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Equal(Find("Continue"), Selected);
        Run("key DownArrow");
        Assert.Equal(Find("Menu"), Selected);
        Run("key UpArrow");
        Assert.Equal(Find("Continue"), Selected);
        Run("key Escape");
        Assert.Null(Find("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Run("key Escape", "button Continue");
        Assert.Null(Find("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void MenuButtonZoomsOutToThirtyThenLoadsTheMenu()
    {
        Load("Level 2");
        Run("key Escape", "button Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(6, Object.FindObjectOfType<Camera>().orthographicSize);
        // The size rises by one a frame: 6 after the button's frame and 6 + 23 = 29 here; the next
        // frame changes the scene.
        Run("wait 23");
        Assert.Equal(29, Object.FindObjectOfType<Camera>().orthographicSize);
        Assert.Equal("Level 2", Engine.sceneName);
        Run("wait 1");
        Assert.Equal("Menu", Engine.sceneName);
        Run("wait 1");
        Assert.Equal(5, Object.FindObjectOfType<Camera>().orthographicSize);
    }

    [Fact]
    public void EndlessCountsDownSpawnsAParticleThatLeavesAnEnemy()
    {
        Load("Level 2");
        Run("wait 1");
        // enemySpawnDelay 5 less one frame is 5 - 1/60 = 4.983, shown as 4.98.
        Assert.Equal("4.98", Find<UnityEngine.UI.Text>("TimeTillQuad").text);
        Run("wait 300");
        Vector3 at = Find("SpawnParticle(Clone)").transform.position;
        Assert.InRange(at.x, -8, 8);
        Assert.InRange(at.y, -4.2f, 4.2f);
        // 300 frames are the first 5 s delay, and by then the delay for the next spawn has been
        // cut by 0.05.
        Assert.Equal(4.95f, Find<GameHandler>("GameHandler").enemySpawnDelay, 0.0001f);
        Run("wait 62");
        Assert.Null(Find("SpawnParticle(Clone)"));
        Assert.NotNull(Find("Death(Clone)"));
        Assert.Equal(at.x, Find("Enemy1(Clone)").transform.position.x, 0.1f);
        Assert.Equal(at.y, Find("Enemy1(Clone)").transform.position.y, 0.1f);
    }

    [Fact]
    public void ShotCostsNothingAtZeroButIsChargedBelowIt()
    {
        Load("Level 2");
        Run("wait 61", "key Space", "wait 1");
        Assert.Equal(0, Find<ScoreManager>("Player").currentScore);
        // A shot at score 0 is free; at -3 it costs pointsToTake, giving -3 - 1 = -4.
        Find<ScoreManager>("Player").currentScore = -3;
        Run("key Space", "wait 1");
        Assert.Equal(-4, Find<ScoreManager>("Player").currentScore);
    }

    [Fact]
    public void EnemyBelowNumberThreeSplitsInTwoAndNumberThreeLeavesNone()
    {
        Load("Level 2");
        // Enemy1 has health 2, so one hit leaves it whole; Enemy3 has health 1 and no nextEnemy.
        EnemyHealthManager first = Place(1, 3, 3), third = Place(3, -3, 3);
        Run("wait 1");
        first.HurtEnemy(1);
        third.HurtEnemy(1);
        Run("wait 1");
        Assert.Equal(1, Count("Enemy1(Clone)"));
        Assert.Equal(0, Count("Enemy3(Clone)"));
        first.HurtEnemy(1);
        Run("wait 1");
        Assert.Equal(0, Count("Enemy1(Clone)"));
        Assert.Equal(2, Count("Enemy2(Clone)"));
    }

    [Fact]
    public void ParentEnemyWaitsForItsCountdownWhilePlainEnemyMovesAtOnce()
    {
        Load("Level 2");
        Rigidbody2D plain = Place(1, 3, 3).GetComponent<Rigidbody2D>(), parent = Place(2, -3, 3).GetComponent<Rigidbody2D>();
        Run("wait 1");
        // Speed 2 is one push of pushForce 100 through AddForce, which adds force times 0.02.
        Assert.Equal(2, Speed(plain), 0.01f);
        Run("wait 55");
        // The parent enemy's countdownTime of 1 is 60 frames, so it is still at rest after 56
        // frames and moving by 62.
        Assert.Equal(0, Speed(parent));
        Run("wait 6");
        Assert.Equal(2, Speed(parent), 0.01f);
    }

    [Fact]
    public void GunIsFrozenDuringStartDelayAndPauseAndTurnsAgainAfterContinue()
    {
        PrecisionWithoutEnemies();
        Run("mouse 1000 360", "click");
        Assert.Equal(0, Angle("Player"));
        Assert.Equal(0, Count("Bullet(Clone)"));
        // Screen x 280 maps to world x (280 - 640) / 360 * 5 = -5, left of the player, which is
        // why the gun turns to 90 once play resumes.
        Run("wait 60", "key Escape", "mouse 280 360", "click");
        Assert.Equal(270, Angle("Player"), 0.01f);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Run("button Continue", "wait 1");
        Assert.Equal(90, Angle("Player"), 0.01f);
    }

    [Fact]
    public void GameOverTextWaitsOneAndAHalfSecondsAndThenEscapeOpensNoPause()
    {
        Load("Level 2");
        Run("wait 1");
        KillPlayer();
        Run("wait 85");
        Assert.Null(Find("GameOverText"));
        Run("wait 10", "key Escape");
        Assert.NotNull(Find("GameOverText"));
        Assert.Null(Find("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraReturnsHomeOnceTheShakeIsOver()
    {
        Load("Level 2");
        Run("wait 1");
        Find<CameraController>("Main Camera").Shake(0.3f, 0.5f);
        Run("wait 1");
        Assert.NotEqual(new Vector3(0, 0, -25), Find("Main Camera").transform.position);
        Run("wait 20");
        // A shake time of 0.3 s is 18 frames, so 21 frames bring the camera back to (0, 0, -25).
        Assert.Equal(new Vector3(0, 0, -25), Find("Main Camera").transform.position);
    }
}
