// A plain stand-in for Unity's engine API, not Unity itself: the frame loop, scene loading, input
// fed by the host, time, randomness and logging. Engine is the host side, which Unity has no twin for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int activeScene = -1, pendingScene = -1;

        // Build order is call order.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => index < 0 ? null : scenes[index].name;

        // One frame, in Unity's order.
        public static void Step()
        {
            Physics.Simulate();
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                Wake(behaviour);
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && Live(b)))
                Send(behaviour, "Update");
            foreach (var behaviour in behaviours.Where(b => b.started && Live(b)))
                Send(behaviour, "LateUpdate");
            foreach (var obj in pendingDestroy.ToList())
            {
                if (obj is GameObject gameObject)
                    Remove(gameObject);
                else if (obj is Component component)
                    component.gameObject.components.Remove(component);
            }
            pendingDestroy.Clear();
            if (pendingScene >= 0)
            {
                foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                    Remove(root);
                activeScene = pendingScene;
                pendingScene = -1;
                scenes[activeScene].build();
            }
            Input.pressed.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.transform.Attach(null);
            foreach (Transform child in gameObject.transform)
                Remove(child.gameObject);
            gameObject.gone = true;
            objects.Remove(gameObject);
        }

        internal static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken)
                return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        // Script messages are private methods found by name.
        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        // Sends a message to every enabled behaviour of an active object.
        internal static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(behaviour))
                    Send(behaviour, message, argument);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds here, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { R, O }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());

        // Host side: an axis keeps the value last set; a press is down for the next frame only.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(string name) => pressed.Add(name);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static float Ceil(float f) => MathF.Ceiling(f);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        /// <summary>
        /// Logs go to standard error rather than Unity's console, keeping standard output for
        /// Program's replies.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.SceneName(buildIndex);

        /// <summary>
        /// DontDestroyOnLoad objects are listed too, unlike Unity, which moves them out of the
        /// active scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        /// <summary>
        /// An unknown name gives index -1, which clears any pending load and loads nothing; Unity
        /// logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Engine.SceneIndex(sceneName));
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
