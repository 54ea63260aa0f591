// Stand-in for Unity's runtime services: Time, Application, Screen, SystemInfo, Debug, SceneManager,
// PlayerPrefs and AndroidJavaClass (with no Java VM behind it); the device is the Android phone the game is made for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Outside a fixed step this is always timeScale / 60, a frame of exactly 60 per second.
        /// Unity measures the real time since the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.InFixedStep ? 0.02f : Engine.TimeScale / 60f; } }
        public static float time { get { return Engine.Time; } }
        public static float timeScale { get { return Engine.TimeScale; } set { Engine.TimeScale = value; } }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) { Engine.Print("url " + url); }
        public static void Quit() { Engine.Quitting = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 whatever the window, where Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        /// <summary>
        /// The megabytes available to the .NET garbage collector, which can differ from the
        /// device's RAM that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// Always 0 here, where Unity reports the graphics memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + message); }
        public static void LogError(object message) { Engine.Error("error " + message); }
    }

    public class AndroidJavaObject
    {
        public T Call<T>(string method, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string field) { return default(T); }
        public T CallStatic<T>(string method, params object[] args) { return default(T); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;

        static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_PREFS");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BunnyGame", "prefs.txt");
                return path;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(Path))
                        foreach (string line in File.ReadAllLines(Path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) _values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return _values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
            File.WriteAllLines(Path, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        /// <summary>
        /// Loads the same way LoadScene does and returns nothing. Unity's LoadSceneAsync returns an
        /// AsyncOperation and loads over several frames.
        /// </summary>
        public static void LoadSceneAsync(string name) { Engine.LoadScene(name); }
    }
}
