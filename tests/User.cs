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

    public static SettingsScript Settings => SettingsScript.Instance;

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
