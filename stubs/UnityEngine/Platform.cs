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
    public static class Time
    {
        public static float time => (float)EngineHost.time;
        public static float timeSinceLevelLoad => (float)EngineHost.time;
        public static float unscaledTime => (float)EngineHost.realTime;
        public static float realtimeSinceStartup => (float)EngineHost.realTime;
        public static float deltaTime => EngineHost.deltaTime;
        public static float unscaledDeltaTime => EngineHost.unscaledDeltaTime;
        public static float smoothDeltaTime => EngineHost.deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => (float)EngineHost.time;
        public static int frameCount => EngineHost.frameCount;
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3], mouseHeld = new bool[3];
        static Touch[] touchList = new Touch[0];
        static Vector3 mouse;

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && mouseDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && mouseUp[button];
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && mouseHeld[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool anyKeyDown => keysDown.Count > 0 || mouseDown[0];
        public static bool anyKey => keysDown.Count > 0 || mouseHeld[0];
        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Touch GetTouch(int index) => touchList[index];
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;

        /// <summary>Clears last frame's edges and applies the host's next queued input step.</summary>
        internal static void BeginFrame()
        {
            keysDown.Clear();
            for (int i = 0; i < 3; i++) { mouseDown[i] = mouseUp[i] = false; }
            if (touchList.Length > 0 && (touchList[0].phase == TouchPhase.Ended || touchList[0].phase == TouchPhase.Canceled)) touchList = new Touch[0];
            foreach (var k in EngineHost.keysNext) keysDown.Add(k);
            EngineHost.keysNext.Clear();
            if (EngineHost.inputSteps.Count > 0) EngineHost.inputSteps.Dequeue()();
        }

        internal static void SetTouch(Vector3 p, TouchPhase phase)
        {
            mouse = new Vector3(p.x, p.y, 0);
            touchList = new[] { new Touch { fingerId = 0, position = p, rawPosition = p, phase = phase, tapCount = 1, deltaTime = Time.deltaTime } };
            if (phase == TouchPhase.Began) { mouseDown[0] = true; mouseHeld[0] = true; }
            if (phase == TouchPhase.Ended) { mouseUp[0] = true; mouseHeld[0] = false; }
        }

        internal static void ResetState()
        {
            keysDown.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = mouseHeld[i] = false;
            touchList = new Touch[0];
            mouse = Vector3.zero;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { English = 10, Unknown = 43 }

    public static class Application
    {
        public static NetworkReachability internetReachability => EngineHost.Reachability;
        /// <summary>Asks to quit: at the end of the frame OnApplicationQuit and quitting run and EngineHost.QuitRequested is set.</summary>
        public static void Quit() { EngineHost.QuitAsked = true; if (!EngineHost.inFrame) EngineHost.Quit(); }
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        internal static void RaiseQuitting() => quitting?.Invoke();
        public static void Quit(int exitCode) => Quit();
        public static string persistentDataPath => Path.Combine(Path.GetTempPath(), "roulette-data");
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "roulette-cache");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static string version => "1.0";
        public static string productName => "Roulette";
        public static string companyName => "";
        public static string identifier => "com.roulette.game";
        public static string unityVersion => "2019.4.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool fullScreen { get; set; } = true;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public static class SystemInfo
    {
        static string id;
        /// <summary>Stable per machine and user: a hash of both names.</summary>
        public static string deviceUniqueIdentifier =>
            id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
        public static string deviceModel => "Stand-in device";
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Handheld;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 4096;
    }

    public static class QualitySettings
    {
        public static int pixelLightCount { get; set; } = 4;
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
        public static int GetQualityLevel() => 0;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    public static class Resources
    {
        /// <summary>No assets exist here: answers a blank placeholder of the asked type, named after the path.</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true).AddComponent(type);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            if (type == typeof(Texture)) type = typeof(Texture2D);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static void UnloadUnusedAssets() { }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string kind, object message)
        {
            lock (gate) Console.WriteLine(kind == null ? Convert.ToString(message) : kind + " " + message);
        }
        public static void Log(object message) => Write(null, message);
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogFormat(string format, params object[] args) => Write(null, string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning]", message);
        public static void LogWarning(object message, Object context) => Write("[Warning]", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning]", string.Format(format, args));
        public static void LogError(object message) => Write("[Error]", message);
        public static void LogError(object message, Object context) => Write("[Error]", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("[Error]", string.Format(format, args));
        public static void LogException(Exception exception) => Write("[Exception]", exception);
        public static void LogException(Exception exception, Object context) => Write("[Exception]", exception);
        public static void Assert(bool condition) { if (!condition) Write("[Assert]", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert]", message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static bool isDebugBuild => true;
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
        public static bool HasKey(string key) { lock (gate) return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Data.Remove(key)) Save(); } }
        public static void DeleteAll() { lock (gate) { Data.RemoveAll(); Save(); } }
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

    public class PlayerPrefsException : Exception { public PlayerPrefsException(string message) : base(message) { } }
}
