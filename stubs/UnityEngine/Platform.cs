// Stand-in for the Unity engine: the phone's side. Input (touches and keys the player delivers),
// Time (a fixed frame step), Screen (640 x 960), PlayerPrefs (kept in a file), Application,
// Debug, SystemInfo, WWW and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        /// As Unity's: an index not below touchCount throws.
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Count) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public static class Time
    {
        /// Seconds of game time one frame takes at timeScale 1.
        public const float FrameStep = 0.05f;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width { get { return 640; } }
        public static int height { get { return 960; } }
        public static int sleepTimeout;
    }

    /// Kept in a file (PlayerPrefs.txt in the working folder, or the file PLAYERPREFS names), so a
    /// second start remembers the first, as a phone does.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.GetFullPath(FilePath);
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, string>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 'n' ? '\n' : s[i] == 't' ? '\t' : s[i]); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }
        static void Set(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        /// Every change is written at once, so there is nothing left for Save to do.
        public static void Save() { }

        static void Write()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values) b.Append(kv.Key).Append('\t').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(loadedFrom, b.ToString(), Encoding.UTF8);
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v; float f;
            return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
    }

    public static class Debug
    {
        static string last;
        public static void Log(object message)
        {
            string s = message == null ? "Null" : message.ToString();
            if (s == last) return;
            last = s;
            Engine.Print("Debug.Log: " + s);
        }
    }

    public static class SystemInfo
    {
        /// A phone's id, made once and kept with the PlayerPrefs, as the phone keeps its own.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (!PlayerPrefs.HasKey("(device id)")) PlayerPrefs.SetString("(device id)", Guid.NewGuid().ToString("N"));
                return PlayerPrefs.GetString("(device id)");
            }
        }
    }

    /// Nothing in the scripts loads through WWW (they make it with no address and leave it).
    public class WWW
    {
        public WWW(string url) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
