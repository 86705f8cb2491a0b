// Stand-in for the Unity engine (not the engine itself): its static services, and EngineLoop, the
// one class the engine does not name, which plays the engine's loop for a host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1;
    }

    // The keyboard is a device: the host sets the axes.
    public static class Input
    {
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float value;
            return Axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static void SetAxis(string axisName, float value)
        {
            Axes[axisName] = value;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b;
        public static Color blue { get { return new Color { b = 1 }; } }
        public static Color red { get { return new Color { r = 1 }; } }
    }

    // There is no screen: a box logs its text.
    public static class GUI
    {
        public static Color color;

        public static void Box(Rect position, string text)
        {
            Debug.Log(text);
        }
    }

    // Scenes are not written here: loading one ends the objects of the scene that runs.
    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            EngineLoop.Scene.Clear();
            EngineLoop.Invokes.Clear();
            loadedLevelName = name;
        }
    }

    public static class EngineLoop
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<(float Due, MonoBehaviour Behaviour, string Method)> Invokes = new List<(float, MonoBehaviour, string)>();

        // Awake on the behaviours of active objects.
        public static void Start()
        {
            foreach (var behaviour in ActiveBehaviours())
                behaviour.Awaken();
        }

        // One fixed step of Time.deltaTime.
        public static void Step()
        {
            Send("Start", b => !b.started && (b.started = true));
            if (Time.timeScale != 0)
                Send("FixedUpdate", b => true);
            Send("Update", b => true);
            Send("OnGUI", b => true);
            Time.time += Time.deltaTime * Time.timeScale;
            foreach (var invoke in Invokes.Where(i => i.Due <= Time.time + 0.0001f).ToArray())
            {
                Invokes.Remove(invoke);
                invoke.Behaviour.Message(invoke.Method);
            }
        }

        private static void Send(string message, Func<MonoBehaviour, bool> when)
        {
            foreach (var behaviour in ActiveBehaviours().Where(b => b.enabled && when(b)))
                behaviour.Message(message);
        }

        // Whether an object is active is asked as the walk reaches it, as earlier calls may change it.
        private static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return Scene.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
        }
    }
}
