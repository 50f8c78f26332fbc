// Stand-in for Unity's logging, saved preferences, application, scene loading and analytics: what would
// reach the player prints one line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// Only int and float values are kept, while Unity's PlayerPrefs also stores strings.
        /// </summary>
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                            Read(line);
                }
                return values;
            }
        }

        static void Read(string line)
        {
            string[] parts = line.Split('\t');
            if (parts.Length != 3)
                return;
            string value = Uri.UnescapeDataString(parts[2]);
            string key = Uri.UnescapeDataString(parts[1]);
            if (parts[0] == "int")
                values[key] = int.Parse(value);
            else
                values[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : "float";
                string value = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(value));
            }
            File.WriteAllLines(FileName, lines);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// A fixed, writable value here, while Unity's productName is read-only and comes from the
        /// player settings.
        /// </summary>
        public static string productName = "Sniper";
        /// <summary>
        /// Always reports LinuxPlayer unless set, while Unity's platform is read-only and reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("Movie " + path);
            return true;
        }
    }

    public class WWW
    {
        /// <summary>URL form encoding: a space becomes '+'.</summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Carries only the activation flag, while Unity's AsyncOperation also reports progress and
        /// isDone.
        /// </summary>
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The host registers a builder for each scene name; a load runs at the end of the frame.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        internal static bool building;

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingScene = sceneName;
            pendingLoad = new AsyncOperation();
            return pendingLoad;
        }

        internal static void EndOfFrame()
        {
            if (pendingScene == null || !pendingLoad.allowSceneActivation)
                return;
            string sceneName = pendingScene;
            pendingScene = null;
            Engine.UnloadScene();
            building = true;
            List<GameObject> loaded = new List<GameObject>();
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = false;
                foreach (GameObject go in Engine.LiveObjects())
                    if (go.loading)
                        loaded.Add(go);
            }
            Engine.Awaken(loaded);
        }

        internal static void Reset()
        {
            pendingScene = null;
            pendingLoad = null;
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
