// Stand-in for Unity's Application, PlayerPrefs, Resources, Debug, Random, Mathf, Vector2/3, Rect, Color,
// assets (Sprite, TextAsset, AudioClip), AudioSource (state only, no sound device) and
// AndroidJavaObject (a plain object), in plain C#.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace UnityEngine
{
    /// <summary>Data folder, URLs and quitting.</summary>
    public static class Application
    {
        /// <summary>Env HOSPITAL_DATA_PATH, default $HOME/.hospital-game; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("HOSPITAL_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                {
                    string home = Environment.GetEnvironmentVariable("HOME");
                    if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    p = Path.Combine(home, ".hospital-game");
                }
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Only prints the URL to the console, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Sets PlayerLoop.QuitRequested.</summary>
        public static void Quit() { PlayerLoop.QuitRequested = true; }
    }

    /// <summary>Key/value preferences kept in playerprefs.xml under persistentDataPath (written on each change).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.xml"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = FilePath;
                    if (File.Exists(FilePath))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(FilePath);
                        foreach (XmlElement e in doc.DocumentElement.ChildNodes) values[e.GetAttribute("k")] = e.GetAttribute("v");
                    }
                }
                return values;
            }
        }

        static string Get(string key, char type) { return Values.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }

        /// <summary>
        /// Writes the whole file on every Set, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, char type, string value) { Values[key] = type + value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

        public static void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("prefs");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> kv in Values)
            {
                XmlElement e = doc.CreateElement("p");
                e.SetAttribute("k", kv.Key);
                e.SetAttribute("v", kv.Value);
                root.AppendChild(e);
            }
            doc.Save(FilePath);
        }
    }

    /// <summary>Loads files under &lt;app folder&gt;/Resources by path without extension; null when there is none.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (cache.TryGetValue((path, systemTypeInstance), out Object hit)) return hit;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            Object found = null;
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (!string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) continue;
                    found = Make(file, systemTypeInstance);
                    if (found != null) break;
                }
            }
            cache[(path, systemTypeInstance)] = found;
            return found;
        }

        static Object Make(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object o = null;
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                o = new Sprite();
            }
            else if (ext == ".mp3" || ext == ".wav" || ext == ".ogg")
            {
                o = new AudioClip();
            }
            else if (ext != ".meta")
            {
                // Any other extension becomes a TextAsset whose file is read as text, so binary
                // content is decoded as characters and there is no bytes property as in Unity.
                o = new TextAsset(File.ReadAllText(file));
            }
            if (o == null || !type.IsInstanceOfType(o)) return null;
            o.name = Path.GetFileNameWithoutExtension(file);
            return o;
        }
    }

    /// <summary>Writes log lines to Player.log under persistentDataPath, not to the screen.</summary>
    public static class Debug
    {
        static readonly object gate = new object();

        static void Write(string kind, object message)
        {
            lock (gate)
            {
                File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " [" + kind + "] " + message + Environment.NewLine);
            }
        }

        public static void Log(object message) { Write("Log", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
    }

    /// <summary>One shared generator; Range(int,int) excludes max, Range(float,float) includes both ends.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive) return rng.Next(maxExclusive + 1, minInclusive + 1);
            return minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (maxInclusive - minInclusive) * value; }

        public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Abs(float v) { return Math.Abs(v); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    /// <summary>A text or binary file from Resources.</summary>
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object { }

    /// <summary>No sound device: playback is kept as state (isPlaying stays true until Stop).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Unity turns isPlaying false once a non-looping clip finishes; here it stays true until
        /// Stop.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Plain object standing in for a Java object handle (there is no JVM).</summary>
    public class AndroidJavaObject { }
}
