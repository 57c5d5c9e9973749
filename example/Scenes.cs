// Builds the three scenes in code, in place of Unity's scene files: plain boxes and UI controls
// wired to the scripts in src/, as shared/design.md lists them.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when its scene loads and leaves its objects registered with the engine as they
/// are constructed, so nothing is returned.
/// </summary>
public static class Scenes
{
    // Build order: 0 menu, 1 sss (the game), 2 loseScreen.
    public static void Register()
    {
        // Program.Start loads index 0, so the menu is the first scene shown; these names are also
        // what SceneManager.LoadScene(string) looks up.
        Engine.AddScene("menu", Menu);
        Engine.AddScene("sss", Game);
        Engine.AddScene("loseScreen", Lose);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        // A new object starts at the world origin and the parent setter keeps that world position,
        // so callers set localPosition afterwards where it matters, as for the sensors and the
        // light.
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    /// <summary>
    /// The object itself is not returned; the button is reached later only by its name, which is
    /// the word the click command takes.
    /// </summary>
    static void Button(string name, GameObject parent, UnityAction handler) =>
        Make(name, parent).AddComponent<Button>().onClick.AddListener(handler);

    // A slider at its default setting, labelled by a SliderScript with Title and Value texts.
    static GameObject Slider(string name, GameObject parent, float value, UnityAction<float> handler)
    {
        var gameObject = Make(name, parent);
        var slider = gameObject.AddComponent<Slider>();
        // The value is set before any listener is attached, so the starting value calls neither
        // the handler nor the label.
        slider.value = value;
        var label = gameObject.AddComponent<SliderScript>();
        label.title = name;
        // The label is given the same starting value directly, since no change event reaches it
        // for that value.
        label.value = value;
        label.TitleText = Make("Title", gameObject).AddComponent<TextMeshProUGUI>();
        label.ValueText = Make("Value", gameObject).AddComponent<TextMeshProUGUI>();
        // Both the game's handler and the label's ValueChange listen, so a later change reaches
        // each.
        slider.onValueChanged.AddListener(handler);
        slider.onValueChanged.AddListener(label.ValueChange);
        return gameObject;
    }

    static GameObject Toggle(string name, GameObject parent, bool isOn, UnityAction<bool> handler)
    {
        var toggle = Make(name, parent).AddComponent<Toggle>();
        // As with sliders, isOn is set before the handler is attached, so the start state fires
        // nothing.
        toggle.isOn = isOn;
        toggle.onValueChanged.AddListener(handler);
        return toggle.gameObject;
    }

    static void Menu()
    {
        Make("Settings").AddComponent<SettingsScript>();
        Make("MenuGround").AddComponent<GroundScript>().speed = 10;
        // AddComponent on an active object runs Awake at once, so the references assigned below
        // are there only from Start on, which runs in the first frame after the build.
        var menu = Make("MainMenu").AddComponent<MainMenuScript>();

        // The button names here and below are the words the click command takes, and each handler
        // is a MainMenuScript method.
        menu.playMenu = Make("PlayMenu");
        Button("Play", menu.playMenu, menu.PlayGame);
        Button("Custom", menu.playMenu, menu.buttonCustomMenu);
        Button("Default", menu.playMenu, menu.buttonModeDefault);
        Button("Preset1", menu.playMenu, menu.buttonModePreset1);
        Button("Preset2", menu.playMenu, menu.buttonModePreset2);

        // Stored both in the menu field and in a local, so the settings groups below can be made
        // its children.
        var custom = menu.customSettingsMenu = Make("CustomSettingsMenu");
        Button("Player", custom, menu.buttonSettingsPlayer);
        Button("Ground", custom, menu.buttonSettingsGround);
        Button("Obstacles", custom, menu.buttonSettingsObstacles);
        Button("Stage", custom, menu.buttonSettingsStage);
        Button("Back", custom, menu.buttonBack);

        // Each settings group is a child of CustomSettingsMenu, so it counts as inactive whenever
        // that menu is, since activeInHierarchy checks every parent.
        var player = menu.menuSettingsPlayer = Make("SettingsPlayer", custom);
        menu.sliderMaxNumJumps = Slider("MaxNumJumps", player, 3, menu.MaxNumJumps);
        // PlayerSpeed keeps no menu field; like ObstacleWidth and ScoreMode it is reached only
        // through its handler and by name.
        Slider("PlayerSpeed", player, 13, menu.PlayerSpeed);
        menu.toggleCollisions = Toggle("Collisions", player, true, menu.Collisions);

        var ground = menu.menuSettingsGround = Make("SettingsGround", custom);
        menu.sliderTileSize = Slider("TileSize", ground, 3, menu.TileSize);
        menu.toggleFallingTiles = Toggle("FallingTiles", ground, false, menu.FallingTiles);
        // The Rotation toggle feeds menu.groundRotSpeed, while the RotSpeed slider below feeds
        // groundRotSpeedSlider.
        menu.toggleRotation = Toggle("Rotation", ground, false, menu.groundRotSpeed);
        menu.sliderRotSpeed = Slider("RotSpeed", ground, 0, menu.groundRotSpeedSlider);
        menu.sliderTileFallDelay = Slider("TileFallDelay", ground, 1.5f, menu.TileFallDelay);
        menu.sliderTileSpawnDelay = Slider("TileSpawnDelay", ground, 2.5f, menu.TileSpawnDelay);

        var obstacles = menu.menuSettingsObstacles = Make("SettingsObstacles", custom);
        menu.sliderHoleSize = Slider("HoleSize", obstacles, 5, menu.HoleSize);
        menu.sliderSpawnDelay = Slider("SpawnDelay", obstacles, 1.5f, menu.SpawnSpeed);
        Slider("ObstacleWidth", obstacles, 1, menu.ObstacleWidth);

        menu.menuSettingsStage = Make("SettingsStage", custom);
        Slider("ScoreMode", menu.menuSettingsStage, 0, menu.scoreMode);
    }

    static void Lose()
    {
        // The score text and both buttons are children of the LoseScreen object that holds the
        // LoseController.
        var lose = Make("LoseScreen").AddComponent<LoseController>();
        lose.textScore = Make("Score", lose.gameObject).AddComponent<TextMeshProUGUI>();
        Button("PlayAgain", lose.gameObject, lose.PlayGame);
        Button("Menu", lose.gameObject, lose.OpenOptions);
    }

    // A box: BoxCollider and MeshRenderer.
    static GameObject Box(string name, GameObject parent = null)
    {
        var gameObject = Make(name, parent);
        // No size is given, so each box keeps the unit scale until its caller sets one.
        gameObject.AddComponent<BoxCollider>();
        gameObject.AddComponent<MeshRenderer>();
        return gameObject;
    }

    static GameObject Sensor(string name, GameObject player, Vector3 offset)
    {
        var sensor = Make(name, player);
        // The four sensors sit 0.3 from the Player's centre on each side along x and z and, as
        // children, move with it.
        sensor.transform.localPosition = offset;
        sensor.transform.localScale = new Vector3(0.2f, 0.5f, 0.2f);
        sensor.AddComponent<BoxCollider>().isTrigger = true;
        sensor.AddComponent<PlayerSensorScript>();
        return sensor;
    }

    static GameObject Text(string name, GameObject parent)
    {
        var text = Make(name, parent);
        // TextMeshPro is used here for the game scene's texts, not the TextMeshProUGUI of the menu
        // sliders and the lose screen.
        text.AddComponent<TextMeshPro>();
        return text;
    }

    static void Game()
    {
        // Prefabs sit under an inactive holder, so only their clones run.
        var prefabs = Make("Prefabs");
        // Clones are made without a parent and copy the prefab's own active flag, which stays
        // true, so only the holder's flag keeps the prefabs themselves idle.
        prefabs.SetActive(false);

        var player = Make("Player");
        player.transform.position = new Vector3(0, 3, 0);
        player.AddComponent<CharacterController>();
        var controller = player.AddComponent<PlayerController>();
        controller.jumpForce = 8;
        controller.jumpDelay = 2;
        controller.gravityScale = 2;
        // Each sensor is both a child object and a field of the controller, so the controller
        // reaches them without a search.
        controller.sensorPosX = Sensor("SensorPosX", player, new Vector3(0.3f, 0, 0));
        controller.sensorNegX = Sensor("SensorNegX", player, new Vector3(-0.3f, 0, 0));
        controller.sensorPosZ = Sensor("SensorPosZ", player, new Vector3(0, 0, 0.3f));
        controller.sensorNegZ = Sensor("SensorNegZ", player, new Vector3(0, 0, -0.3f));
        var light = Make("Light", player);
        // Set after Make because the parent setter would otherwise give the light a local offset
        // of (0, -3, 0) to keep it at the world origin below the Player at height 3.
        light.transform.localPosition = new Vector3(0, 4, 0);
        light.AddComponent<LightController>();

        var ground = Make("Ground").AddComponent<GroundController>();
        ground.player = player;
        var tile = ground.tileGround = Box("Tile", prefabs);
        var tileTrigger = Make("TileTrigger", tile);
        // With local y 0.5 and height 0.5 the trigger spans 0.25 to 0.75 above the tile's centre,
        // a band around the unit tile's top face.
        tileTrigger.transform.localPosition = new Vector3(0, 0.5f, 0);
        tileTrigger.transform.localScale = new Vector3(1, 0.5f, 1);
        tileTrigger.AddComponent<BoxCollider>().isTrigger = true;
        var falling = tileTrigger.AddComponent<tileGroundScript>();
        falling.mode = 1;
        // One Material object serves as both the tile's shown material and the script's
        // defaultMaterial.
        tile.GetComponent<MeshRenderer>().material = falling.defaultMaterial = new Material("Default");
        falling.secondMaterial = new Material("Second");
        // SideHoleGround is a scene object, not a prefab, scaled to 20 by 1 by 20.
        ground.sideHoleGround = Box("SideHoleGround");
        ground.sideHoleGround.transform.localScale = new Vector3(20, 1, 20);

        var walls = Make("Walls").AddComponent<WallController>();
        walls.wallTop = Box("WallTop", walls.gameObject);
        walls.wallBottom = Box("WallBottom", walls.gameObject);
        walls.wallLeft = Box("WallLeft", walls.gameObject);
        walls.wallRight = Box("WallRight", walls.gameObject);

        var score = Make("ScoreController").AddComponent<ScoreController>();
        // The controller receives the ScoreController's GameObject, not the component.
        controller.scoreController = score.gameObject;
        score.player = player;
        score.topText = Text("TopText", score.gameObject);
        score.bottomText = Text("BottomText", score.gameObject);
        score.leftText = Text("LeftText", score.gameObject);
        score.rightText = Text("RightText", score.gameObject);
        score.orbHolder = Make("OrbHolder", score.gameObject);
        score.scoreOrb = Make("Orb", prefabs);
        // The orb prefab is a half-size trigger box with no renderer.
        score.scoreOrb.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        score.scoreOrb.AddComponent<BoxCollider>().isTrigger = true;
        score.scoreOrb.AddComponent<OrbScript>();

        var spawner = Make("Spawner").AddComponent<SpawnerScript>();
        spawner.obstacle = Make("HoleObstacle", prefabs);
        var hole = spawner.obstacle.AddComponent<holeObstacleScript>();
        // The cubes are children of the prefab, so each clone copies them, and the clone's
        // holeObstacleScript fields are pointed at its own cubes rather than the prefab's.
        hole.startCube = Box("StartCube", spawner.obstacle);
        hole.endCube = Box("EndCube", spawner.obstacle);

        var boulders = Make("BoulderSpawner").AddComponent<BoulderSpawnerScript>();
        boulders.boulder = Make("Boulder", prefabs);
        boulders.boulder.AddComponent<Rigidbody>();
        boulders.boulder.AddComponent<MeshRenderer>();
        boulders.dropIndicator = Make("DropIndicator", prefabs);
        var marker = boulders.dropIndicator.AddComponent<DropIndicatorScript>();
        marker.cylinderX = Make("CylinderX", boulders.dropIndicator);
        // CylinderX alone is turned 90 degrees about y; CylinderZ keeps the prefab's rotation.
        marker.cylinderX.transform.Rotate(0, 90, 0);
        marker.cylinderX.AddComponent<MeshRenderer>();
        marker.cylinderZ = Make("CylinderZ", boulders.dropIndicator);
        marker.cylinderZ.AddComponent<MeshRenderer>();

        var bars = Make("JumpProgress").AddComponent<JumpProgressScript>();
        bars.player = player;
        bars.progressBarPrefab = Make("ProgressBar", prefabs);
        bars.progressBarPrefab.AddComponent<MeshRenderer>();
        // Two materials are handed over for the bar clones; the prefab's own renderer gets none
        // here.
        bars.completeProgressMaterial = new Material("Complete");
        bars.incompleteProgressMaterial = new Material("Incomplete");

        // Nothing else starts these three, so the scene holds one each.
        var sliding = Box("SlidingWall");
        sliding.tag = "VertHoriObstacle";
        // The sliding wall is 20 wide, 2 high and 1 deep; the rising wall below gets the same size
        // but no collider.
        sliding.transform.localScale = new Vector3(20, 2, 1);
        var slide = sliding.AddComponent<ObstacleController>();
        slide.moveSpeed = 4;
        var rising = Make("RisingWall");
        rising.transform.localScale = new Vector3(20, 2, 1);
        rising.AddComponent<MeshRenderer>();
        var rise = rising.AddComponent<RisingObstacleScript>();
        rise.mode = 1;
        rise.moveSpeed = 4;
        var bomb = Make("SpikeBomb");
        bomb.transform.position = new Vector3(6, -1, 6);
        bomb.AddComponent<MeshRenderer>();
        bomb.AddComponent<SpikeBombScript>();
    }
}
