// Stand-in for the engine's static services: Time (a simulated clock), Input (what the host
// pressed this frame), Screen, SystemInfo, Application, Debug, Random (seedable), PlayerPrefs
// (kept in a file under persistentDataPath) and Resources (assets the host registered, and text
// files from the resource folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float _levelLoadTime;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeSinceLevelLoad => time - _levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt) { deltaTime = dt; time += dt; frameCount++; }
        internal static void OnLevelLoaded() => _levelLoadTime = time;
        internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; _levelLoadTime = 0; }
    }

    public enum KeyCode { Escape = 27, S = 115 }

    public static class Input
    {
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static bool _tapped;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && _tapped;
        internal static void PressKey(KeyCode key) => _keysDown.Add(key);
        internal static void Tap(Vector2 position) { mousePosition = position; _tapped = true; }
        internal static void EndFrame() { _keysDown.Clear(); _tapped = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable starting values here, while Unity's width and height are read-only and report
        /// the real screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Settable fixed strings here, while Unity's SystemInfo values are read-only and come from
        /// the device.
        /// </summary>
        public static string deviceModel { get; set; } = "Stand-in Phone";
        public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
    }

    public enum SystemLanguage
    {
        /// <summary>
        /// Unity's enum begins with other languages, so casting these members to int gives
        /// different numbers than in Unity.
        /// </summary>
        Bulgarian, Chinese, Danish, English, French, German, Greek, Italian, Japanese, Korean, Portuguese, Russian, Spanish,
        Thai, Turkish, Ukrainian, Unknown
    }

    public static class Application
    {
        static string _persistentDataPath;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>A folder under the current directory, unless the host set another.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = _persistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "userdata");
                Directory.CreateDirectory(path);
                return path;
            }
            internal set { _persistentDataPath = value; PlayerPrefs.Unload(); }
        }

        /// <summary>
        /// Only prints the URL, while Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Print("[OpenURL] " + url);
        public static void Quit() { EngineHost.QuitRequested = true; EngineHost.Print("[Quit]"); }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log("Log", message);
        public static void Log(object message, Object context) => EngineHost.Log("Log", message);
        public static void LogWarning(object message) => EngineHost.Log("Warning", message);
        public static void LogWarning(object message, Object context) => EngineHost.Log("Warning", message);
        public static void LogError(object message) => EngineHost.Log("Error", message);
        public static void LogError(object message, Object context) => EngineHost.Log("Error", message);
        public static void LogException(Exception e) => EngineHost.Report(e);
    }

    public static class Random
    {
        static System.Random _random = new System.Random();
        public static void InitState(int seed) => _random = new System.Random(seed);
        /// <summary>
        /// NextDouble never returns 1, while Unity's Random.value can return 1.0.
        /// </summary>
        public static float value => (float)_random.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var tab = line.IndexOf('\t');
                        if (tab > 0) _values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return _values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set rewrites the whole file at once, while Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        internal static void Unload() => _values = null;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");
        /// <summary>
        /// Ints and strings share one string table, so GetInt parses a value stored by SetString,
        /// while Unity keeps the types apart and returns the default then.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes; }
        public string text => Encoding.UTF8.GetString(_bytes);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
        internal static string Folder;

        /// <summary>A registered asset, else a text file (.json, .txt, .bytes) under the resource folder.</summary>
        public static Object Load(string path)
        {
            if (Registered.TryGetValue(path, out var o)) return o;
            if (Folder == null) return null;
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
            {
                var file = Path.Combine(Folder, path + ext);
                if (File.Exists(file))
                {
                    var asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
                    Registered[path] = asset;
                    return asset;
                }
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// Does nothing, and the asset stays cached in Registered, while Unity frees the asset's
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }
}
