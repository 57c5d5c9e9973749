// Builds the three scenes in code, in place of Unity's scene files: plain boxes and UI controls
// wired to the scripts in src/, as shared/design.md lists them.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    // Build order: 0 menu, 1 sss (the game), 2 loseScreen.
    public static void Register()
    {
        Engine.AddScene("menu", Menu);
        Engine.AddScene("sss", Game);
        Engine.AddScene("loseScreen", Lose);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    static void Button(string name, GameObject parent, UnityAction handler) =>
        Make(name, parent).AddComponent<Button>().onClick.AddListener(handler);

    // A slider at its default setting, labelled by a SliderScript with Title and Value texts.
    static GameObject Slider(string name, GameObject parent, float value, UnityAction<float> handler)
    {
        var gameObject = Make(name, parent);
        var slider = gameObject.AddComponent<Slider>();
        slider.value = value;
        var label = gameObject.AddComponent<SliderScript>();
        label.title = name;
        label.value = value;
        label.TitleText = Make("Title", gameObject).AddComponent<TextMeshProUGUI>();
        label.ValueText = Make("Value", gameObject).AddComponent<TextMeshProUGUI>();
        slider.onValueChanged.AddListener(handler);
        slider.onValueChanged.AddListener(label.ValueChange);
        return gameObject;
    }

    static GameObject Toggle(string name, GameObject parent, bool isOn, UnityAction<bool> handler)
    {
        var toggle = Make(name, parent).AddComponent<Toggle>();
        toggle.isOn = isOn;
        toggle.onValueChanged.AddListener(handler);
        return toggle.gameObject;
    }

    static void Menu()
    {
        Make("Settings").AddComponent<SettingsScript>();
        Make("MenuGround").AddComponent<GroundScript>().speed = 10;
        var menu = Make("MainMenu").AddComponent<MainMenuScript>();

        menu.playMenu = Make("PlayMenu");
        Button("Play", menu.playMenu, menu.PlayGame);
        Button("Custom", menu.playMenu, menu.buttonCustomMenu);
        Button("Default", menu.playMenu, menu.buttonModeDefault);
        Button("Preset1", menu.playMenu, menu.buttonModePreset1);
        Button("Preset2", menu.playMenu, menu.buttonModePreset2);

        var custom = menu.customSettingsMenu = Make("CustomSettingsMenu");
        Button("Player", custom, menu.buttonSettingsPlayer);
        Button("Ground", custom, menu.buttonSettingsGround);
        Button("Obstacles", custom, menu.buttonSettingsObstacles);
        Button("Stage", custom, menu.buttonSettingsStage);
        Button("Back", custom, menu.buttonBack);

        var player = menu.menuSettingsPlayer = Make("SettingsPlayer", custom);
        menu.sliderMaxNumJumps = Slider("MaxNumJumps", player, 3, menu.MaxNumJumps);
        Slider("PlayerSpeed", player, 13, menu.PlayerSpeed);
        menu.toggleCollisions = Toggle("Collisions", player, true, menu.Collisions);

        var ground = menu.menuSettingsGround = Make("SettingsGround", custom);
        menu.sliderTileSize = Slider("TileSize", ground, 3, menu.TileSize);
        menu.toggleFallingTiles = Toggle("FallingTiles", ground, false, menu.FallingTiles);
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
        var lose = Make("LoseScreen").AddComponent<LoseController>();
        lose.textScore = Make("Score", lose.gameObject).AddComponent<TextMeshProUGUI>();
        Button("PlayAgain", lose.gameObject, lose.PlayGame);
        Button("Menu", lose.gameObject, lose.OpenOptions);
    }

    static void Game()
    {
    }
}
