/*
 * Holds the game's tunable values in one persistent singleton that the other scripts read through
 * Instance, mostly once in their Start. Awake resets the values to preset 0, then keeps the first
 * instance alive across scene loads and destroys any later copy. loadPreset always starts from
 * loadDefault, so a preset only overrides the fields it lists, and any unrecognised preset number
 * leaves every value at its default.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
    // active mode
    [Header("Values")]
    public int mode;
    public int maxNumJumps = 3;
    public float playerSpeed = 13f;

    /// <summary>
    /// SpawnerScript reads this as the seconds between obstacle spawns, so a smaller value spawns
    /// obstacles more often.
    /// </summary>
    public float spawnSpeed = 1.5f;
    public float holeSize = 5f;
    public float groundRotSpeed = 0;
    public bool collisionsToggle = true;
    public bool fallingTiles = false;
    /// <summary>
    /// tileGroundScript uses tileFallDelay as the warning time before a touched tile drops and
    /// tileSpawnDelay as how long the tile stays gone.
    /// </summary>
    public float tileSpawnDelay = 2.5f;
    public float tileFallDelay = 1.5f;
    public float tileSize = 3;
    public float worldSize = 20; // when set to 20, 20x20 world section
    public int numOrbs = 1;
    public float spikeBombStartDelay = 3;
    public float spikeBombActiveDelay = 3;
    public int currentPreset = 0; // starts default
    public int groundMode = 0;
    public int scoreMode = 0;
    public float finalScore = 0;
    public float obstacleWidth = 1;
    public float obstacleMoveSpeed = 5;
    void Awake()
    {
        // This runs before the singleton check, so a duplicate resets its own fields before it is
        // destroyed and the kept instance is left as it was.
        loadPreset(0); // loads default preset
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Sets every field back to the value given in its declaration, including currentPreset and
    /// finalScore.
    /// </summary>
    public void loadDefault()
    {
        mode = 0;
        maxNumJumps = 3;
        playerSpeed = 13f;
        spawnSpeed = 1.5f;
        holeSize = 5f;
        groundRotSpeed = 0;
        collisionsToggle = true; 
        fallingTiles = false;
        tileSpawnDelay = 2.5f;
        tileFallDelay = 1.5f;
        tileSize = 3;
        currentPreset = 0;
        groundMode = 0;
        worldSize = 20;
        scoreMode = 0;
        numOrbs = 1;
        finalScore = 0;
        spikeBombStartDelay = 3;
        spikeBombActiveDelay = 3;
        obstacleWidth = 1;
        obstacleMoveSpeed = 5;
    }
    public void loadPreset(int preset)
    {
        loadDefault(); // reset to default if it's wrong
        // loading preset values
        if (preset == 0)
        {
            // should already be loaded
            loadDefault();
        }
        else if (preset == 1)
        {
            spawnSpeed = 0.5f;
            holeSize = 5;
            fallingTiles = true;
            groundRotSpeed = 0;
            maxNumJumps = 3;
            collisionsToggle = true;
            tileSpawnDelay = 7;
            tileFallDelay = 1;
            tileSize = 5;
            // WallController picks up a new worldSize on its next frame, while obstacles, score
            // labels and orbs read it only when they start.
            worldSize = 50;
            playerSpeed = 20;

            obstacleWidth = 2;
            groundMode = 0;
        }
        else if (preset == 2)
        {
            spawnSpeed = 0.3f;
            holeSize = 10;
            fallingTiles = false;
            groundRotSpeed = 0;
            maxNumJumps = 1;
            collisionsToggle = true;
            tileSpawnDelay = 7;
            tileFallDelay = 1;
            tileSize = 5;
            worldSize = 30;
            playerSpeed = 30;

            obstacleWidth = 0.5f;
            groundMode = 0;
            // Preset 2 pairs spawns every 0.3 seconds with walls moving at 20, four times the
            // default speed, and a 10-wide hole.
            obstacleMoveSpeed = 20;
        }
    }

    public string GetCode()
    {
        return "test";
    }

    /// <summary>
    /// Only Awake assigns this. Other scripts read it in Start, which runs after the Awake of
    /// objects already in the scene.
    /// </summary>
    public static SettingsScript Instance { get; private set; }
}
