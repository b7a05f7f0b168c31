/*
 * Builds the menu and game scenes from the project's components and turns terminal keys and game
 * state into engine input and a one-line text view. Load registers the layer names and the scene
 * builders before it requests a scene, so later layer lookups and the build-index check in
 * LoadScene can succeed. The builders wire references by assigning public fields directly and
 * setting private fields through reflection. Key and Status look up the GameManager on every call,
 * and its absence means the menu is showing, which decides both the keys accepted and what is
 * drawn. Prefabs are left inactive, and Status draws only active art children on the Spawned
 * layer.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the menu (build index 0) and game (1) scenes from the project's
/// components, maps keys to input and to the UI buttons, and draws the status line.
/// </summary>
public static class Scenes
{
    public static void Load(int buildIndex)
    {
        // Set before any scene is built, because Prefab and Status both look up the Spawned layer
        // by name.
        LayerMask.layerNames = new[] { "Default", "Spawned" };
        SceneManager.scenes = new Action[] { Menu, Game };
        SceneManager.LoadScene(buildIndex);
        // The requested scene is built at the end of a frame, so this zero-length frame creates
        // its objects before the host's loop first calls Key or Status.
        Engine.Frame(0);
    }

    static void Menu()
    {
        new GameObject("UIManager").AddComponent<UIManager>();
    }

    static void Game()
    {
        Body("Ground", "Ground", 0, -5, 40, 2, false);
        Body("Wall", "Wall", -10, 0, 1, 20, true);
        // With its centre at y -3.5 and a height of 1, the player's bottom edge is at y -4, the
        // top of the ground, which spans y -6 to -4; Status shows '^' once y rises above -3.4.
        GameObject player = Body("Player", "Player", -6, -3.5f, 1, 1, false);
        player.AddComponent<Rigidbody2D>();
        PlayerController controller = player.AddComponent<PlayerController>();
        PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
        player.AddComponent<MoveLeft>().baseSpeed = 0;

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.gameOverPanel = new GameObject("GameOverPanel");
        gameManager.gameOverPanel.SetActive(false);
        gameManager.scorePanel = new GameObject("ScorePanel");
        gameManager.realTimeScore = new GameObject("Score").AddComponent<Text>();
        // With Score parented to ScorePanel, hiding the panel also hides the score in Status,
        // which checks activeInHierarchy.
        gameManager.realTimeScore.transform.parent = gameManager.scorePanel.transform;
        gameManager.highScore = new GameObject("HighScore").AddComponent<Text>();
        gameManager.levelGenerator = new GameObject("LevelGenerator");
        gameManager.levelGenerator.AddComponent<LevelGenerator>();
        // Status reads the player's position through this reference.
        gameManager.playerStop = controller;
        behaviour.gameManager = gameManager;
        behaviour.healthBar = new GameObject("HealthBar").AddComponent<HealthBar>();
        behaviour.healthBar.slider = behaviour.healthBar.gameObject.AddComponent<Slider>();
        new GameObject("UIManager").AddComponent<UIManager>();

        ObjectPooling pooling = new GameObject("ObjectPooling").AddComponent<ObjectPooling>();
        GameObject obstacle = Prefab("Obstacle", "Obstacle", false, new GameObject("#"));
        obstacle.AddComponent<Obstacles>();
        GameObject coin = Prefab("Coin", "Collectible", true, new GameObject("o"));
        coin.AddComponent<Coins>();
        GameObject heart = Prefab("Heart", "Untagged", true, new GameObject("+"));
        heart.AddComponent<Heart>().powerupEffect = new HealthBuff { amount = 1 };
        // Field names must match the private fields exactly; otherwise GetField returns null and
        // SetValue throws a NullReferenceException.
        Serialize(pooling, "obstaclePrefab", obstacle);
        Serialize(pooling, "collectiblePrefab", coin);
        Serialize(pooling, "heartPrefab", heart);
        Serialize(pooling, "powerupsPrefab", new[]
        {
            PowerupPrefab("J", new JumpBuff { amount = 5 }),
            PowerupPrefab("S", new ScoreBuff { multiplierAmount = 5 }),
            PowerupPrefab("F", new SpeedBuff { amount = 2 }),
        });
        new GameObject("SpeedManager").AddComponent<SpeedManager>();
    }

    /// <summary>
    /// Places a named, tagged object at (x, y) with a collider of the given size that is either
    /// solid or a trigger.
    /// </summary>
    static GameObject Body(string name, string tag, float x, float y, float width, float height, bool trigger)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, y, 0);
        Collider2D collider = body.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return body;
    }

    /// <summary>
    /// An inactive asset on the "Spawned" layer that slides left; its art is a child named by the
    /// glyph that the status line draws.
    /// </summary>
    static GameObject Prefab(string name, string tag, bool trigger, GameObject art)
    {
        GameObject prefab = Body(name, tag, 0, 0, 1, 1, trigger);
        prefab.layer = LayerMask.NameToLayer("Spawned");
        prefab.AddComponent<MoveLeft>();
        art.transform.parent = prefab.transform;
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject PowerupPrefab(string glyph, PowerupEffect effect)
    {
        var art = new GameObject(glyph);
        GameObject prefab = Prefab("Powerup", "Untagged", true, art);
        Powerup powerup = prefab.AddComponent<Powerup>();
        powerup.powerupEffect = effect;
        powerup.powerupDuration = 5;
        // Status draws this glyph only while this child is active in the hierarchy.
        Serialize(powerup, "artToDisable", art);
        return prefab;
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as the engine's scene loading does.
    /// </summary>
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Space jumps; p and q are the menu's Play and Quit; r and h are the game-over panel's Restart and Home.
    /// </summary>
    public static void Key(char key)
    {
        var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        var gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        // The null test comes first, so the menu never reads a panel, and only an active game-over
        // panel unlocks r and h.
        bool gameOver = gameManager != null && gameManager.gameOverPanel.activeSelf;
        // Space is forwarded in either scene; other keys are ignored unless they match the current
        // screen.
        if (key == ' ') Input.Press(KeyCode.Space);
        else if (gameManager == null && key == 'p') ui.Play();
        else if (gameManager == null && key == 'q') ui.Quit();
        else if (gameOver && key == 'r') ui.Restart();
        else if (gameOver && key == 'h') ui.Home();
    }

    /// <summary>
    /// The renderer's stand-in: the lane from x -10 to 10 with the player (^ while in the air) and
    /// the visible art of the spawned objects, then the texts, the health and the panels.
    /// </summary>
    public static string Status()
    {
        var gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        if (gameManager == null) return "MENU  [p] play  [q] quit";
        // The 41 cells cover x from -10 to 10 in half-unit steps.
        char[] lane = new string('_', 41).ToCharArray();
        int spawned = LayerMask.NameToLayer("Spawned");
        // FindObjectsOfTypeAll also returns inactive objects, so the activeInHierarchy filter
        // drops the prefabs themselves and hidden art. Only children of objects on the Spawned
        // layer count, and each is drawn at its parent's x.
        foreach (Transform art in Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent != null && t.parent.gameObject.layer == spawned && t.gameObject.activeInHierarchy))
            Draw(lane, art.parent.position.x, art.gameObject.name[0]);
        Vector3 player = gameManager.playerStop.transform.position;
        // Drawn after the spawned art, so the player overwrites anything sharing its cell.
        Draw(lane, player.x, player.y > -3.4f ? '^' : 'P');
        string score = gameManager.realTimeScore.gameObject.activeInHierarchy ? "  score " + gameManager.realTimeScore.text : "";
        string over = gameManager.gameOverPanel.activeSelf ? "  GAME OVER  [r] restart  [h] home" : "";
        return new string(lane) + score + "  best " + gameManager.highScore.text
            + "  health " + UnityEngine.Object.FindObjectOfType<HealthBar>().slider.value + over;
    }

    static void Draw(char[] lane, float x, char glyph)
    {
        // x -6 gives (4)*2 = 8, and x 10 gives 40, the last cell. x 10.3 gives 40.6, which rounds
        // to 41 and is dropped. Math.Round rounds halves to even, so x -9.75 gives 0.5, which
        // becomes cell 0.
        int i = (int)Math.Round((x + 10) * 2);
        if (i >= 0 && i < lane.Length) lane[i] = glyph;
    }
}
