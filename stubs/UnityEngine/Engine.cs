// A plain stand-in for the Unity engine: time, input, screen, preferences, application and scenes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Scaled by timeScale, as is deltaTime.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        /// <summary>
        /// Unscaled time, kept for WaitForSecondsRealtime.
        /// </summary>
        internal static float realtime;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;

        public WaitForSecondsRealtime(float seconds)
        {
            until = Time.realtime + seconds;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        /// <summary>
        /// True in the one frame after the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Player.keysDown.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// By default a folder for the game under the user's application data, made on first use.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solitaire");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; }
        }

        /// <summary>
        /// Marks the run as over; the host stops.
        /// </summary>
        public static void Quit()
        {
            Player.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every scene object is destroyed and the host's builder for the index runs.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.sceneToLoad = sceneBuildIndex;
        }
    }
}
