// Stand-in for the Unity engine: the device side (Time, Input fed by the host, Screen, Application,
// QualitySettings, Debug to standard output, PlayerPrefs kept in a file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // A fixed step of 1/60 s a frame.
    public static class Time
    {
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return (float)(frameCount / 60.0); } }
        internal static void Advance() { frameCount++; }
        internal static void Reset() { frameCount = 0; }
    }

    // The host sets the mouse (one finger); the edges are latched at the start of each frame.
    public static class Input
    {
        static Vector3 position;
        static bool pressed, held, down, up;

        public static void SetMouse(Vector3 screenPosition, bool pressed)
        {
            position = screenPosition;
            Input.pressed = pressed;
        }
        internal static void Latch()
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }
        internal static void Release() { pressed = held = down = up = false; }

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// The new size applies at once and fullscreen is ignored, while in Unity the switch takes
        /// effect only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum SystemLanguage { Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Turkish, Unknown }

    public static class Application
    {
        /// <summary>
        /// This value is only stored, because frames advance solely when the host calls
        /// Engine.Frame, whereas Unity paces its frames by it.
        /// </summary>
        public static int targetFrameRate = -1;
        public static bool isEditor { get { return false; } }

        // From the machine's UI culture; the invariant culture counts as English.
        public static SystemLanguage systemLanguage
        {
            get {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
                    case "en": case "iv": return SystemLanguage.English;
                    case "it": return SystemLanguage.Italian;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "nl": return SystemLanguage.Dutch;
                    case "pl": return SystemLanguage.Polish;
                    case "ru": return SystemLanguage.Russian;
                    case "tr": return SystemLanguage.Turkish;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "zh": return SystemLanguage.Chinese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// This only logs the address, while Unity opens it in the browser or in the app registered
        /// for it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// This value is only stored, and nothing here waits for a vertical blank.
        /// </summary>
        public static int vSyncCount = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Kept in the file the host chooses with Use (one "type<TAB>key<TAB>value" line per key, with
    // backslash escapes); every Set and Delete writes the file at once. Without Use, in memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Use(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path)) {
                string[] f = line.Split('\t');
                if (f.Length != 3) continue;
                string key = Unescape(f[1]), v = Unescape(f[2]);
                if (f[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values) {
                string type = kv.Value is int ? "i" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
