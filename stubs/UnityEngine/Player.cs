// Stand-in for the Unity engine: Time, Input, Debug, Application and PlayerPrefs. The host sets
// the device's values (network, language, version) and the prefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float unscaledTime;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;

        internal static void Reset()
        {
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
        }

        internal static void Advance()
        {
            // Each frame advances by the fixed Engine.FrameStep, where Unity measures the real
            // time the frame took.
            unscaledDeltaTime = Engine.FrameStep;
            deltaTime = Engine.FrameStep * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        None, Escape
    }

    public static class Input
    {
        private static KeyCode released;

        public static bool GetKeyUp(KeyCode key)
        {
            return key != KeyCode.None && key == released;
        }

        /// <summary>
        /// The key reads as released during the next frame.
        /// </summary>
        public static void Release(KeyCode key)
        {
            released = key;
        }
    }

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

        public static void LogException(Exception exception)
        {
            // Only the type name and message are printed, with no stack trace, unlike Unity, which
            // logs the whole exception.
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        English, French, German, Hungarian, Indonesian, Italian, Japanese, Korean, Portuguese, Russian,
        Spanish, Thai, Turkish, Vietnamese, Dutch, Unknown
    }

    public static class Application
    {
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static void OpenURL(string url)
        {
            // The URL is only logged, where Unity opens it on the device.
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The file Save writes to; without one the prefs stay in memory.
        /// </summary>
        public static string path;

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static IEnumerable<KeyValuePair<string, object>> All()
        {
            return new SortedDictionary<string, object>(values, StringComparer.Ordinal);
        }

        internal static void Clear()
        {
            values.Clear();
        }

        /// <summary>
        /// Unity keeps prefs in each platform's own store, while this stub writes them to the
        /// tab-separated file at path, one key per line, and does nothing without a path.
        /// </summary>
        public static void Save()
        {
            if (path == null)
            {
                return;
            }
            using (StreamWriter writer = new StreamWriter(path))
            {
                foreach (KeyValuePair<string, object> pair in values)
                {
                    string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                    string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
                    writer.WriteLine(pair.Key + "\t" + kind + "\t" + text.Replace("\n", "\\n"));
                }
            }
        }

        /// <summary>
        /// Reads back what Save wrote, as the player does at start.
        /// </summary>
        public static void Load(string file)
        {
            path = file;
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3)
                {
                    continue;
                }
                string text = parts[2].Replace("\\n", "\n");
                if (parts[1] == "int")
                {
                    values[parts[0]] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (parts[1] == "float")
                {
                    values[parts[0]] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[parts[0]] = text;
                }
            }
        }
    }
}
