using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes by its typed commands, as a user would.
static class User
{
    // Opens the menu afresh, with the default settings and no input held.
    public static void Open()
    {
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Program.Start();
        Do("click Default");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal("", Program.Execute(command));
    }

    // Opens the menu, runs the given menu commands, then clicks Play.
    public static void Play(params string[] menuCommands)
    {
        Open();
        Do(menuCommands);
        Do("click Play");
    }

    public static readonly string[] NoCrushing = { "click Custom", "set Collisions false", "click Back" };

    // Runs frames until done holds, at most the given number.
    public static void RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
            Do("run 1");
        Assert.True(done());
    }

    public static SettingsScript Settings => SettingsScript.Instance;

    public static GameObject Find(string name) => GameObject.Find(name);

    // The scene's root objects that carry a T.
    public static IEnumerable<T> Roots<T>() =>
        UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.GetComponent<T>()).Where(c => c != null);

    public static Transform Player => Find("Player").transform;

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
