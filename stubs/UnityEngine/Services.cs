// Stand-in for the Unity engine's static services: Time, Input, Screen, PlayerPrefs (saved to a file),
// Resources (the host's registered assets), Application (records instead of a store or a quit) and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float realtimeSinceStartup;
    }

    public static class Input
    {
        private static readonly HashSet<string> pending = new HashSet<string>();
        private static readonly HashSet<string> down = new HashSet<string>();

        internal static void Press(string key) { pending.Add(key); }
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        public static bool GetKeyDown(string name) { return down.Contains(name); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// Plain fields with a fixed 480 by 800 default that code may assign; in Unity these are
    /// read-only properties reporting the real screen.
    /// </summary>
    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
        public static int sleepTimeout;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        /// <summary>Where Save writes and the first read loads from (set by the host).</summary>
        public static string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.prefs");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        /// <summary>Drops what was read so the next read loads the file again, as a new start would.</summary>
        public static void Reload() { values = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.Assets.TryGetValue(path, out Object o) ? o : null; }
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
        public static void Quit() { Host.QuitCalls++; }

        /// <summary>The renderer is not rebuilt: this writes a blank placeholder image at the path.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string dir = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(filename, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Output appears only when Host.Echo is set, whereas Unity's Debug always sends messages
        /// to its log.
        /// </summary>
        private static void Write(string line)
        {
            if (Host.Echo) Console.WriteLine(line);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e)
        {
            Write("Exception: " + e.GetType().Name + ": " + e.Message + (e.TargetSite == null ? "" : " (in " + e.TargetSite.DeclaringType + "." + e.TargetSite.Name + ")"));
        }
    }
}
