/*
 * Drives the game scene through the stub engine frame by frame and checks what the scripts do:
 * jumping, pooled spawning, health, score and its saved best, power-ups, and the menu and
 * game-over keys. The constructor runs before each test, so every test starts from a saved best of
 * 0 and a freshly loaded scene 1. The helpers find the first component of a type on an active
 * object, run frames for a span of seconds or until a condition holds, and send the space key once
 * an item has passed x = -3. Only rewrites the power-up prefabs so that a spawned power-up has a
 * known effect.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job of shared/jobs.md, then the rules they rest on; each builds its scene with the
/// example's own scene code and runs frames of a fixed length.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Every frame lasts 0.02 s, so one second of game time is about 50 frames.
    /// </summary>
    const float deltaTime = 0.02f;

    public GameTests()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Scenes.Load(1);
    }

    static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();
    static GameManager Manager => Find<GameManager>();
    static PlayerController Player => Find<PlayerController>();
    static float Health => Find<HealthBar>().slider.value;

    static void Run(float seconds)
    {
        // The frame count comes from summing deltaTime in floats, so rounding can add one frame;
        // Run(0.1f) runs five or six.
        for (float t = 0; t < seconds; t += deltaTime) Engine.Frame(deltaTime);
    }

    static void RunUntil(Func<bool> done)
    {
        // Gives up after 5000 frames, 100 s of game time, and the final assert then fails the test
        // instead of letting it loop forever.
        for (int frame = 0; frame < 5000 && !done(); frame++) Engine.Frame(deltaTime);
        Assert.True(done());
    }

    static GameObject Spawned<T>() where T : Component
    {
        // Find sees only active objects, so this waits until an active object carries a T.
        RunUntil(() => Find<T>() != null);
        return Find<T>().gameObject;
    }

    // Jumps as the item comes near, and runs until the player has picked it up.
    static void Catch(GameObject item)
    {
        // The pickup is taken as done once the item is deactivated or its collider is disabled.
        RunUntil(() => item.transform.position.x < -3);
        Scenes.Key(' ');
        RunUntil(() => !item.activeSelf || !item.GetComponent<Collider2D>().enabled);
    }

    // Gives every power-up prefab the effect of type T, before the pool is filled.
    static void Only<T>() where T : PowerupEffect
    {
        Powerup[] prefabs = Resources.FindObjectsOfTypeAll<Powerup>();
        // First throws when no prefab carries a T, which fails the test at once. Every prefab then
        // shares the one effect object, and Instantiate keeps fields that point outside the cloned
        // hierarchy shared, so each copy made later gets it too.
        PowerupEffect effect = prefabs.Select(p => p.powerupEffect).OfType<T>().First();
        foreach (Powerup prefab in prefabs) prefab.powerupEffect = effect;
    }

    [Fact]
    public void MenuPlayLoadsTheGameAndQuitEnds()
    {
        Scenes.Load(0);
        Scenes.Key('p');
        // The load asked for by 'p' happens only at the end of a frame, so one frame must pass
        // before the build index changes.
        Engine.Frame(deltaTime);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Manager);

        Scenes.Load(0);
        Scenes.Key('q');
        // No frame is needed here, because the 'q' key itself clears isPlaying.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void SpaceJumpsOncePerGroundContact()
    {
        Transform player = Player.transform;
        // These frames run Awake and Start and let physics settle before the first key.
        Run(0.1f);
        Scenes.Key(' ');
        Run(0.5f);
        Assert.True(player.position.y > -1);

        float rising = player.GetComponent<Rigidbody2D>().velocity.y;
        // A second space in mid-air must add no upward speed: one frame later the velocity is only
        // lower, from gravity.
        Scenes.Key(' ');
        Engine.Frame(deltaTime);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < rising);

        Run(2);
        // Back on the ground the player rests at y = -3.5, to two decimal places, and can jump
        // again.
        Assert.Equal(-3.5f, player.position.y, 2);
        Scenes.Key(' ');
        Run(0.5f);
        Assert.True(player.position.y > -1);
    }

    [Fact]
    public void LevelSpawnsFromPoolsAndTheWallReturnsThem()
    {
        // With the heart interval at 10 s, the first 5.1 s bring out only an obstacle and a
        // power-up, and no coin.
        Find<LevelGenerator>().heartSpawnInterval = 10;
        Run(5.1f);
        GameObject obstacle = Find<Obstacles>().gameObject, powerup = Find<Powerup>().gameObject;
        Assert.Null(Find<Coins>());
        Assert.Equal(-3.45f, obstacle.transform.position.y);
        // The obstacle has just come in at the right, between x = 9.7 and 10.29.
        Assert.InRange(obstacle.transform.position.x, 9.7f, 10.29f);

        Run(4);
        BackAtTheWall(obstacle, powerup);
        Run(1);
        GameObject coin = Find<Coins>().gameObject, heart = Find<Heart>().gameObject;
        RunUntil(() => !coin.activeSelf && !heart.activeSelf);
        BackAtTheWall(coin, heart);

        // With every pooled obstacle out, further spawns are skipped.
        Find<LevelGenerator>().obstacleSpawnInterval = 0.05f;
        Run(2);
        // FindObjectsOfTypeAll also returns inactive obstacles, so this counts the active ones
        // only; after about forty spawn tries, at 0.05 s each for 2 s, the count must still be
        // ten.
        Assert.Equal(10, Resources.FindObjectsOfTypeAll<Obstacles>().Count(o => o.gameObject.activeSelf));
    }

    static void BackAtTheWall(params GameObject[] items)
    {
        foreach (GameObject item in items)
        {
            Assert.False(item.activeSelf);
            // An item that has reached the wall is inactive and left between x = -9.11 and -8.99.
            Assert.InRange(item.transform.position.x, -9.11f, -8.99f);
        }
    }

    [Fact]
    public void ObstacleHitsCostHealthAndTheLastEndsTheGame()
    {
        // The first hit lands by 8.5 s and the second by 13.5 s, each costing one of the three
        // health points, and the panel stays hidden until the last one.
        Run(8.5f);
        Assert.Equal(2, Health);
        Run(5);
        Assert.Equal(1, Health);
        Assert.False(Manager.gameOverPanel.activeSelf);

        RunUntil(() => Health == 0);
        Assert.True(Manager.gameOverPanel.activeSelf);
        Assert.False(Manager.realTimeScore.gameObject.activeInHierarchy);
        // Six seconds after game over no obstacle is active, and space no longer jumps: half a
        // second later the player is still at y = -3.5.
        Run(6);
        Assert.Null(Find<Obstacles>());
        Scenes.Key(' ');
        Run(0.5f);
        Assert.Equal(-3.5f, Player.transform.position.y, 2);
    }

    [Fact]
    public void CoinScoresAndSavesANewBest()
    {
        Find<LevelGenerator>().collectibleSpawnInterval = 7;
        GameObject coin = Spawned<Coins>();
        // From a saved best of 0, the first coin makes 1 both the score and the new best, and the
        // best is written to PlayerPrefs.
        Catch(coin);
        Engine.Frame(deltaTime);
        Assert.False(coin.activeSelf);
        Assert.Equal("1", Manager.realTimeScore.text);
        Assert.Equal("1", Manager.highScore.text);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void HighScoreStartsFromTheSavedBestAndALowerScoreLeavesIt()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        Scenes.Load(1);
        Find<LevelGenerator>().collectibleSpawnInterval = 7;
        // One frame lets the scripts start before the saved best of 5 is checked.
        Engine.Frame(deltaTime);
        Assert.Equal("5", Manager.highScore.text);

        Catch(Spawned<Coins>());
        Engine.Frame(deltaTime);
        Assert.Equal("1", Manager.realTimeScore.text);
        Assert.Equal("5", Manager.highScore.text);
        // A score of 1 leaves both the shown and the saved best at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void HeartRestoresHealth()
    {
        Find<LevelGenerator>().heartSpawnInterval = 7;
        GameObject heart = Spawned<Heart>();
        // Waiting for one hit to take health down to 2 makes the heart's effect show as a rise
        // back to 3.
        RunUntil(() => Health == 2);
        Catch(heart);
        Assert.Equal(3, Health);
    }

    [Fact]
    public void JumpPowerupRaisesJumpForceForItsDuration()
    {
        Only<JumpBuff>();
        Catch(Spawned<Powerup>());
        // Jump force rises from 10 to 15 on pickup and is back to 10 once 5.1 s have passed.
        Assert.Equal(15, Player.force);
        Run(5.1f);
        Assert.Equal(10, Player.force);
    }

    [Fact]
    public void ScorePowerupGivesItsBonus()
    {
        Only<ScoreBuff>();
        Catch(Spawned<Powerup>());
        Engine.Frame(deltaTime);
        // Catching this power-up alone raises the score to 5.
        Assert.Equal("5", Manager.realTimeScore.text);
    }

    [Fact]
    public void SpeedPowerupSpeedsTheSpawnedObjects()
    {
        Only<SpeedBuff>();
        Catch(Spawned<Powerup>());
        Transform obstacle = Find<Obstacles>().transform;
        float x = obstacle.position.x;
        Engine.Frame(deltaTime);
        // After the pickup an obstacle moves 10 units a second, so one 0.02 s frame moves it 0.2,
        // to three decimal places.
        Assert.Equal(10 * deltaTime, x - obstacle.position.x, 3);
    }

    [Fact]
    public void PowerupHidesAtPickupAndCanBePickedUpAgainAfterItsPool()
    {
        Only<JumpBuff>();
        GameObject powerup = Spawned<Powerup>();
        // While the power-up is out, the first 41 characters of the status line hold a J, S or F;
        // after the pickup they hold none.
        Assert.Matches("[JSF]", Scenes.Status().Substring(0, 41));
        Catch(powerup);
        Run(1);
        // After the pickup the object stays active while its buff runs, and it turns inactive,
        // with the force back at 10, only when the buff ends; it can then come back and be caught
        // again.
        Assert.True(powerup.activeSelf);
        Assert.DoesNotMatch("[JSF]", Scenes.Status().Substring(0, 41));
        Assert.Equal(15, Player.force);

        RunUntil(() => !powerup.activeSelf);
        Assert.Equal(10, Player.force);
        RunUntil(() => powerup.activeSelf);
        Catch(powerup);
        Assert.Equal(15, Player.force);
    }

    [Fact]
    public void GameOverPanelGoesHomeAndRestarts()
    {
        RunUntil(() => Manager.gameOverPanel.activeSelf);
        Scenes.Key('h');
        Engine.Frame(deltaTime);
        // 'h' on the game-over panel loads scene 0, which has no GameManager.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Manager);

        Scenes.Key('p');
        Engine.Frame(deltaTime);
        RunUntil(() => Manager.gameOverPanel.activeSelf);
        GameManager over = Manager;
        Scenes.Key('r');
        Run(0.1f);
        // 'r' builds a new GameManager with its panel hidden and health back at 3.
        Assert.NotSame(over, Manager);
        Assert.False(Manager.gameOverPanel.activeSelf);
        Assert.Equal(3, Health);
    }
}
