// Stand-in for the game engine's application services (UnityEngine): the player's folders,
// settable input, the log, saved preferences kept in a file, and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only three languages exist here, and any culture other than English or Japanese gives
    /// Unknown. Unity has a value for most languages and would give, for example,
    /// SystemLanguage.French.
    /// </summary>
    public enum SystemLanguage { English, Japanese, Unknown }

    public enum LogType { Error, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>The player's folder, which holds the shipped data; it sits beside the program.</summary>
        private static readonly string playerPath = Path.Combine(AppContext.BaseDirectory, "player");

        internal static bool quitRequested, quitting;

        public static event LogCallback logMessageReceived;

        public static string dataPath => Path.Combine(playerPath, "Mascot_Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string persistentDataPath { get; internal set; } = Path.Combine(playerPath, "persistent");
        /// <summary>
        /// This is a fixed string, unlike Unity, which gives the running engine's version.
        /// </summary>
        public static string unityVersion => "stand-in";
        /// <summary>
        /// This value is kept but read by nothing here: each frame counts as the fixed
        /// Time.deltaTime. In Unity, setting it paces the frames.
        /// </summary>
        public static int targetFrameRate { get; set; }

        /// <summary>The language of the user's culture (LANG on this machine).</summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "en" => SystemLanguage.English,
            "ja" => SystemLanguage.Japanese,
            _ => SystemLanguage.Unknown,
        };

        /// <summary>The player loop stops at the end of the frame, after OnApplicationQuit.</summary>
        public static void Quit() => quitRequested = true;

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        internal static void Log(string message, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Error);
        public static void LogException(Exception exception) => Application.Log(exception.ToString(), LogType.Exception);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The resolution is always 1920 by 1080, unlike Unity, which reports the display's own
        /// resolution, so width and height never change.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;
    }

    public enum KeyCode { F1, R }

    /// <summary>Keys, buttons and the pointer are set by the start's caller or by tests; a change
    /// shows as down or up in the next frame.</summary>
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static HashSet<string> previous = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static Vector3 mousePosition { get; private set; }

        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void SetKey(KeyCode key, bool pressed) => SetKey(key.ToString().ToLowerInvariant(), pressed);
        public static void SetMouseButton(int button, bool pressed) => SetKey("mouse " + button, pressed);

        /// <summary>A key name ("w") or a button name from the input settings ("idle_0").</summary>
        public static void SetKey(string name, bool pressed)
        {
            if (pressed)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetMouseButton(int button) => previous.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);

        internal static void BeginFrame()
        {
            down = new HashSet<string>(held.Except(previous));
            up = new HashSet<string>(previous.Except(held));
            previous = new HashSet<string>(held);
        }

        internal static void Clear()
        {
            held.Clear();
            BeginFrame();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values => values ??= Load();

        internal static Dictionary<string, string> Load()
        {
            values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
            return values;
        }

        private static string Get(string key, string kind) => Values.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;

        private static void Set(string key, string kind, string value)
        {
            Values[key] = kind + value;
            Write();
        }

        private static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Write();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i:") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, "f:") is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:", value);
    }
}
