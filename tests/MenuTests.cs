/*
 * Checks the menu scene through User commands: presets and Default write fixed values into the one
 * settings object that survives scene loads, the custom menu shows one panel at a time, copies the
 * current settings into its controls and writes each change back, some controls appear only while
 * their toggle is on, and the lose screen shows the final score and loads the game or the menu.
 * User.Find goes through GameObject.Find, which finds only active objects, so a null result is how
 * a hidden panel or control is checked.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static float Slider(string name) => User.Find(name).GetComponent<Slider>().value;
    static string Text(GameObject parent, string child) => parent.transform.Cast<Transform>().First(t => t.name == child).GetComponent<TMP_Text>().text;

    [Fact]
    public void SettingsOutliveSceneLoadsAndPresetsLoad()
    {
        User.Open();
        var settings = User.Settings;
        User.Do("click Preset2", "click Play");
        Assert.Equal("sss", User.Scene);
        // Starting again while in the game scene must reuse the settings instance and leave a
        // single root named Settings.
        Program.Start();
        User.Do("run 1");
        Assert.Same(settings, User.Settings);
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), o => o.name == "Settings");
        // Preset2's values, then Preset1's and Default's, all written into the instance captured
        // before the restart.
        Assert.Equal((1, 30f, 30f, 0.3f, 20f), (settings.maxNumJumps, settings.playerSpeed, settings.worldSize, settings.spawnSpeed, settings.obstacleMoveSpeed));
        User.Do("click Preset1");
        Assert.Equal((3, 20f, 50f, true, 5f), (settings.maxNumJumps, settings.playerSpeed, settings.worldSize, settings.fallingTiles, settings.obstacleMoveSpeed));
        User.Do("click Default");
        Assert.Equal((3, 13f, 20f, false, 3f), (settings.maxNumJumps, settings.playerSpeed, settings.worldSize, settings.fallingTiles, settings.tileSize));
    }

    [Fact]
    public void CustomMenuCopiesSettingsSwitchesPanelsAndWritesEachControl()
    {
        User.Open();
        User.Do("click Preset1", "click Custom");
        Assert.True(User.Find("SettingsPlayer").activeInHierarchy);
        Assert.Null(User.Find("PlayMenu"));
        User.Do("set PlayerSpeed 17", "set Collisions false", "click Ground");
        Assert.Null(User.Find("SettingsPlayer"));
        // The ground panel shows Preset1's tile size, so opening Custom copied the settings into
        // the controls.
        Assert.Equal(5, Slider("TileSize"));
        Assert.True(User.Find("FallingTiles").GetComponent<Toggle>().isOn);
        User.Do("set TileSize 4", "set TileFallDelay 2", "set TileSpawnDelay 6", "set FallingTiles false");
        // Turning FallingTiles off hides both delay sliders; the values set just before are still
        // kept, as the final asserts show.
        Assert.Null(User.Find("TileFallDelay"));
        Assert.Null(User.Find("TileSpawnDelay"));
        User.Do("click Obstacles", "set HoleSize 7", "set SpawnDelay 0.8", "set ObstacleWidth 3", "click Stage", "set ScoreMode 1", "click Back");
        Assert.NotNull(User.Find("Play"));
        Assert.Null(User.Find("CustomSettingsMenu"));
        var s = User.Settings;
        Assert.Equal((17f, false, 4f, 2f, 6f, false), (s.playerSpeed, s.collisionsToggle, s.tileSize, s.tileFallDelay, s.tileSpawnDelay, s.fallingTiles));
        Assert.Equal((7f, 0.8f, 3f, 1), (s.holeSize, s.spawnSpeed, s.obstacleWidth, s.scoreMode));
    }

    [Fact]
    public void FractionalMaxNumJumpsIsCutToAWholeNumber()
    {
        User.Open();
        User.Do("click Custom", "set MaxNumJumps 2.9");
        // 2.9 gives 2: the value is cut, not rounded.
        Assert.Equal(2, User.Settings.maxNumJumps);
    }

    [Fact]
    public void RotationRestartsAtFiveAndItsSliderShowsOnlyWhileOn()
    {
        User.Open();
        User.Do("click Custom", "click Ground");
        Assert.Null(User.Find("RotSpeed"));
        User.Do("set Rotation true", "set RotSpeed 8");
        Assert.Equal(8, User.Settings.groundRotSpeed);
        // Turning rotation off stores speed 0 and hides the slider; turning it on again restores
        // 5, not the earlier 8.
        User.Do("set Rotation false");
        Assert.Equal(0, User.Settings.groundRotSpeed);
        Assert.Null(User.Find("RotSpeed"));
        User.Do("set Rotation true");
        Assert.Equal((5f, 5f), (User.Settings.groundRotSpeed, Slider("RotSpeed")));
    }

    [Fact]
    public void ReopenedCustomMenuShowsARotationThatIsOn()
    {
        User.Open();
        User.Do("click Custom", "click Ground", "set Rotation true", "set RotSpeed 8", "click Back", "click Custom", "click Ground");
        // Reopening the ground panel shows the saved rotation: toggle on and slider at 8.
        Assert.True(User.Find("Rotation").GetComponent<Toggle>().isOn);
        Assert.Equal(8, Slider("RotSpeed"));
    }

    [Fact]
    public void SliderShowsItsTitleAndFollowsTheValue()
    {
        User.Open();
        User.Do("click Custom", "set MaxNumJumps 2");
        var slider = User.Find("MaxNumJumps");
        // Each slider has a child Title showing its object's name and a child Value showing its
        // value, here "2".
        Assert.Equal(("MaxNumJumps", "2"), (Text(slider, "Title"), Text(slider, "Value")));
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        User.Open();
        User.Do("click Play");
        Assert.Equal("sss", User.Scene);
    }

    [Fact]
    public void LoseScreenShowsTheScoreAndLeadsToGameOrMenu()
    {
        User.Open();
        // Set directly, then shown rounded to three decimals: 12.3456 gives "12.346".
        User.Settings.finalScore = 12.3456f;
        SceneManager.LoadScene("loseScreen");
        User.Do("run 2");
        Assert.Equal("12.346", User.Find("Score").GetComponent<TMP_Text>().text);
        User.Do("click PlayAgain");
        Assert.Equal("sss", User.Scene);
        SceneManager.LoadScene("loseScreen");
        User.Do("run 1", "click Menu");
        Assert.Equal("menu", User.Scene);
    }

    [Fact]
    public void MenuBackdropSpins()
    {
        User.Open();
        float before = Yaw(User.Find("MenuGround").transform.forward);
        User.Do("run 50");
        Assert.Equal(10, Yaw(User.Find("MenuGround").transform.forward) - before, 2);
    }

    /// <summary>
    /// Heading of forward in degrees, from +z toward +x; 50 frames turn it 10 degrees, so the
    /// backdrop spins at 10 degrees per second.
    /// </summary>
    static float Yaw(Vector3 forward) => System.MathF.Atan2(forward.x, forward.z) * 180 / System.MathF.PI;
}
