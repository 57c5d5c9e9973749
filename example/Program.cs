// The start, doing Unity's part: registers the scenes, loads scene 0, runs frames and reads typed
// commands from standard input, printing what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs before Main, so the three scenes already have build indexes 0 to 2 when Start asks for
    /// scene 0.
    /// </summary>
    static Program() => Scenes.Register();

    public static void Main()
    {
        Start();
        Console.WriteLine(Execute("show"));
        // Stops at the end of input, when ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string output = Execute(line);
            // Commands that succeed silently add no blank line to the output.
            if (output != "")
                Console.WriteLine(output);
        }
    }

    // Loads scene 0 and runs its first frame.
    public static void Start()
    {
        SceneManager.LoadScene(0);
        // LoadScene only queues the scene; the first Step builds it at the end of the frame, and
        // the second Step gives the new behaviours their Start and first Update.
        Engine.Step();
        Engine.Step();
    }

    // Carries out one command; returns what it prints, "" for nothing.
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Matches on the first word and the word count together, so "show" and "show Player" reach
        // different cases; an empty or blank line becomes ("", 0) and ends in the error default.
        switch (words.Length > 0 ? words[0] : "", words.Length)
        {
            case ("click", 2):
                var button = Active<Button>(words[1]);
                if (button == null)
                    return "error: no active button " + words[1];
                button.onClick.Invoke();
                // The extra frame lets a scene load queued by the handler take effect before the
                // next command.
                Engine.Step();
                return "";
            case ("set", 3):
                var slider = Active<Slider>(words[1]);
                var toggle = Active<Toggle>(words[1]);
                // Both are looked up because the name may hold either; a slider wins when the
                // value reads as a float, so "set TileSize 4" moves the slider, and a toggle takes
                // only true or false in any letter case.
                if (slider != null && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                    slider.value = value;
                else if (toggle != null && bool.TryParse(words[2], out bool isOn))
                    toggle.isOn = isOn;
                else
                    return "error: no active slider or toggle " + words[1] + " for " + words[2];
                Engine.Step();
                return "";
            // A value that is not a number fails the guard and falls to the error default; the
            // invariant culture makes "0.5" read the same on every system.
            case ("axis", 3) when float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float axis):
                // No frame runs here; the axis keeps this value for all later frames until set
                // again.
                Input.SetAxis(words[1], axis);
                return "";
            case ("press", 2):
                // The press is seen only by the next frame, so follow it with a command that
                // steps, such as "run 1".
                Input.Press(words[1]);
                return "";
            case ("run", 2) when int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames; i++)
                    Engine.Step();
                return "";
            case ("show", 1):
                var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
                    ListControls(root, lines);
                var player = GameObject.Find("Player");
                // The position line appears only when an active Player object carries a
                // PlayerController.
                if (player?.GetComponent<PlayerController>() != null)
                    lines.Add("Player " + player.transform.position);
                return string.Join("\n", lines);
            case ("show", 2):
                var shown = GameObject.Find(words[1]);
                if (shown == null)
                    return "error: no active object " + words[1];
                var parts = new List<string> { Describe(shown.transform) };
                // Only direct children are listed, each indented by two spaces.
                foreach (Transform child in shown.transform)
                    parts.Add("  " + Describe(child));
                return string.Join("\n", parts);
            default:
                return "error: cannot read: " + line;
        }
    }

    /// <summary>
    /// Gives null when no active object has that name or it lacks a T component.
    /// </summary>
    static T Active<T>(string name) => GameObject.Find(name) is GameObject found ? found.GetComponent<T>() : default;

    // One line per active button, slider, toggle and text, with its name and value.
    static void ListControls(GameObject gameObject, List<string> lines)
    {
        // Returning here also skips the whole subtree, since children are only visited below.
        if (!gameObject.activeInHierarchy)
            return;
        if (gameObject.GetComponent<Button>() != null)
            lines.Add("button " + gameObject.name);
        if (gameObject.GetComponent<Slider>() is Slider slider)
            lines.Add("slider " + gameObject.name + " " + slider.value);
        if (gameObject.GetComponent<Toggle>() is Toggle toggle)
            lines.Add("toggle " + gameObject.name + " " + (toggle.isOn ? "on" : "off"));
        if (gameObject.GetComponent<TMP_Text>() is TMP_Text text)
            lines.Add("text " + gameObject.name + " " + text.text);
        foreach (Transform child in gameObject.transform)
            ListControls(child.gameObject, lines);
    }

    static string Describe(Transform transform)
    {
        var renderer = transform.GetComponent<Renderer>();
        return transform.name + " position " + transform.position + " scale " + transform.localScale
            + (renderer == null ? "" : " material " + (renderer.material?.name ?? "none") + " renderer " + (renderer.enabled ? "on" : "off"));
    }
}
