// Stand-in for the Unity engine: a plain replacement, written from this project's calls, that lets
// the scripts run outside Unity. The host's frame loop, time, input, saved preferences and the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: runs frames, holds the pointer and keys that the next frame reads, and
    /// clears the scene.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        // Where the pointer is, and whether it is held down, as the next frame reads it.
        public static Vector3 pointer;
        public static bool pointerHeld;

        public static void PressKey(KeyCode key) => keys.Add(key);

        // Every component of type T in the scene, in scene order.
        internal static IEnumerable<T> All<T>() => scene.SelectMany(g => g.components).OfType<T>();

        /// <summary>
        /// Start runs once on each enabled behaviour before its first Update; then every enabled,
        /// started behaviour gets Update. Destroyed objects go at the end.
        /// </summary>
        public static void Frame(float deltaTime = 1 / 60f)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            List<MonoBehaviour> behaviours = All<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.started)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (GameObject gameObject in doomed)
            {
                Transform[] gone = gameObject.GetComponentsInChildren<Transform>();
                gameObject.transform.parent = null;
                scene.RemoveAll(g => gone.Contains(g.transform));
            }
            doomed.Clear();
        }

        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            pointerHeld = false;
            Input.NextFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // One fixed portrait phone screen.
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode { D }

    public static class Input
    {
        static bool held, wasHeld;
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = EngineHost.pointerHeld;
            mousePosition = EngineHost.pointer;
            keysDown = EngineHost.keys;
            EngineHost.keys = new HashSet<KeyCode>();
        }

        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => wasHeld && !held;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, so the values outlive the run.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) ? int.Parse(v) : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }
}
