// Stand-in for Unity's engine (UnityEngine): Time, Input, Application, Screen, SystemInfo, QualitySettings,
// Resources, Debug and PlayerPrefs (kept in a JSON file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Static engine state fed by EngineHost: Time reads its clock, Input applies one queued step
    /// per frame in BeginFrame, and PlayerPrefs loads its file lazily and rewrites it on every
    /// change.
    /// </summary>
    public static class Time
    {
        public static float time => (float)EngineHost.time;
        public static float realtimeSinceStartup => (float)EngineHost.realTime;
        public static float deltaTime => EngineHost.deltaTime;
        /// <summary>
        /// timeScale is only stored: time and deltaTime here ignore it, while Unity scales both by
        /// it.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    /// <summary>Fed by EngineHost (Tap, PressKey): a tap is a touch and the left mouse button, as on a phone.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        static Touch[] touchList = new Touch[0];
        static Vector3 mouse;

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];

        /// <summary>Clears last frame's edges and applies the host's next queued input step.</summary>
        internal static void BeginFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
            if (touchList.Length > 0 && touchList[0].phase == TouchPhase.Ended) touchList = new Touch[0];
            keysDown.UnionWith(EngineHost.keysNext);
            EngineHost.keysNext.Clear();
            if (EngineHost.inputSteps.Count > 0) EngineHost.inputSteps.Dequeue()();
        }

        internal static void SetTouch(Vector3 p, TouchPhase phase)
        {
            mouse = new Vector3(p.x, p.y, 0);
            touchList = new[] { new Touch { fingerId = 0, position = p, phase = phase } };
            mouseDown = phase == TouchPhase.Began;
            mouseUp = phase == TouchPhase.Ended;
        }

        internal static void ResetState()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
            touchList = new Touch[0];
            mouse = Vector3.zero;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always reports a local network, whatever the machine's connection, while Unity reports
        /// the actual state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>At the end of the frame (at once between frames): OnApplicationQuit, then EngineHost.QuitRequested.</summary>
        public static void Quit() { EngineHost.QuitAsked = true; if (!EngineHost.inFrame) EngineHost.Quit(); }
        public static string persistentDataPath => Path.Combine(Path.GetTempPath(), "roulette-data");
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size, unlike Unity, which reports the real screen or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class SystemInfo
    {
        static string id;
        /// <summary>Stable per machine and user: a hash of both names.</summary>
        public static string deviceUniqueIdentifier =>
            id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    public static class QualitySettings
    {
        public static int pixelLightCount { get; set; } = 4;
    }

    public static class Resources
    {
        /// <summary>No assets exist here: a blank placeholder of the asked type, named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any path gives an object here, while Unity returns null when no asset is at that
            // path.
            var type = typeof(T);
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return (T)(Object)new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type)) return (T)(Object)new GameObject(name, true).AddComponent(type);
            if (type == typeof(Sprite)) return (T)(Object)Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            var o = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            o.name = name;
            return (T)o;
        }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string kind, object message)
        {
            lock (gate) Console.WriteLine(kind == null ? Convert.ToString(message) : kind + " " + message);
        }
        public static void Log(object message) => Write(null, message);
        public static void LogWarning(object message) => Write("[Warning]", message);
        public static void LogError(object message) => Write("[Error]", message);
        public static void LogException(Exception exception) => Write("[Exception]", exception);
    }

    /// <summary>Kept in a JSON file (EngineHost.PrefsPath), written on every change so a restart keeps them.</summary>
    public static class PlayerPrefs
    {
        internal static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".roulette_prefs.json");
        static JObject data;
        static readonly object gate = new object();

        static JObject Data
        {
            get
            {
                if (data != null) return data;
                try { data = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject(); }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message); data = new JObject(); }
                return data;
            }
        }
        internal static void Reload() { lock (gate) data = null; }

        static void Set(string key, JToken value) { lock (gate) { Data[key] = value; Save(); } }
        public static void SetInt(string key, int value) => Set(key, new JValue((long)value));
        public static void SetFloat(string key, float value) => Set(key, new JValue((double)value));
        public static void SetString(string key, string value) => Set(key, new JValue(value ?? ""));

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) return Data[key] is JValue v && v.Type == JTokenType.Integer ? (int)(long)v : defaultValue;
        }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
        {
            lock (gate) return Data[key] is JValue v && v.Type == JTokenType.Float ? (float)(double)v : defaultValue;
        }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            lock (gate) return Data[key] is JValue v && v.Type == JTokenType.String ? (string)v : defaultValue;
        }
        public static void DeleteKey(string key) { lock (gate) { if (Data.Remove(key)) Save(); } }
        public static void Save()
        {
            lock (gate)
            {
                var dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(path, Data.ToString(Formatting.Indented));
            }
        }
    }
}
