// Stand-in for the Unity engine's small services: log, random, maths, vectors, saved preferences,
// resources, application, screen, sprites and animators, with only the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        /// <summary>The upper bound is excluded, as in Unity's int overload.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        /// <summary>
        /// This compares exactly, unlike Unity, which counts two vectors as equal when they are
        /// only approximately equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Unknown
    }

    public static class Application
    {
        /// <summary>
        /// This is never read here, since Engine always steps 1/60 s per frame, while Unity paces
        /// frames by this value.
        /// </summary>
        public static int targetFrameRate = -1;

        /// <summary>Read from LANG: zh is Chinese, ja Japanese, en English, anything else Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// This only prints the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }

    /// <summary>
    /// The sizes are fixed here, whereas Unity reports the real screen or window.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static float dpi
        {
            get { return 320; }
        }
    }

    /// <summary>Kept in the file at path when the player sets one, so values last between runs; else in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        static string _path;

        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                _values.Clear();
                if (File.Exists(value))
                {
                    foreach (var line in File.ReadAllLines(value).Where(l => l.Contains('=')))
                    {
                        string[] pair = line.Split('=');
                        _values[pair[0]] = int.Parse(pair[1]);
                    }
                }
            }
        }

        public static int GetInt(string key)
        {
            return _values.TryGetValue(key, out int value) ? value : 0;
        }

        /// <summary>
        /// This writes the file on every change, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            _values[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        static void Save()
        {
            if (_path != null)
            {
                File.WriteAllLines(_path, _values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.txt beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only a TextAsset from a .txt file loads here, while Unity loads any asset type from
            // a Resources folder.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }
}
