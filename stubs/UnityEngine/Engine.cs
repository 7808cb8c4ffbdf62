// Stand-in for the Unity host: Engine is the host-side driver (frames, input, reset); Time, Input, KeyCode,
// PlayerPrefs, Application, Debug, GUI and Screen keep the state that the scripts set, for the host to read.
// No physics, rendering or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(IEnumerator routine, MonoBehaviour owner, double due, int frame)> coroutines = new List<(IEnumerator, MonoBehaviour, double, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        static int frame;

        /// <summary>One frame: Start where due, FixedUpdate, Update, due Invokes, coroutines, OnGUI; then key edges clear.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            frame++;
            // FixedUpdate runs exactly once per Step with that frame's deltaTime, unlike Unity,
            // which runs it on its own fixed timestep, zero or more times per frame.
            Run("FixedUpdate");
            Run("Update");
            foreach (var call in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(call);
                Method(call.owner.GetType(), call.method).Invoke(call.owner, null);
            }
            foreach (var c in coroutines.Where(c => c.frame < frame && c.due <= now + 1e-6).ToList())
            {
                coroutines.Remove(c);
                Resume(c.routine, c.owner);
            }
            GUI.drawn.Clear();
            Run("OnGUI");
            Input.down.Clear();
            Input.up.Clear();
        }

        static void Run(string method)
        {
            foreach (Behaviour b in scene.SelectMany(o => o.components).OfType<Behaviour>().ToList())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
                b.Call(method);
            }
        }

        internal static void Resume(IEnumerator routine, MonoBehaviour owner)
        {
            if (!routine.MoveNext()) return;
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            coroutines.Add((routine, owner, now + wait, frame));
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Empties the scene and all engine state.</summary>
        public static void Reset()
        {
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.axes.Clear();
            now = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            GUI.drawn.Clear();
            Application.loadedLevelName = null;
            Screen.width = 1920;
            Screen.height = 1080;
        }

        public static void Hold(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.up.Add(key);
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Only the four arrow names are known here and any other name throws, whereas Unity
        /// accepts every key name, such as "space" or "a".
        /// </summary>
        public static bool GetKey(string name) => held.Contains(name switch
        {
            "up" => KeyCode.UpArrow,
            "down" => KeyCode.DownArrow,
            "right" => KeyCode.RightArrow,
            "left" => KeyCode.LeftArrow,
            _ => throw new ArgumentException(name)
        });

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    /// <summary>
    /// Values live only in memory until Engine.Reset clears them, while Unity writes them to disk
    /// so they outlast the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>Scenes are not here: records and logs the name only.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class GUI
    {
        /// <summary>This frame's Box and Label calls.</summary>
        public static readonly List<(string call, Rect position, string text)> drawn = new List<(string, Rect, string)>();

        public static void Box(Rect position, string text) => drawn.Add(("Box", position, text));
        public static void Label(Rect position, string text) => drawn.Add(("Label", position, text));
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with a fixed 1920 by 1080 default that Reset restores; in Unity these
        /// are read-only and report the actual screen.
        /// </summary>
        public static int width = 1920, height = 1080;
    }
}
