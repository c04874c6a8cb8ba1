// Stand-in for the Unity engine (not the real engine): time, saved preferences (kept in memory),
// scene loading, the log, random numbers and the audio listener.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        // The frame's seconds times timeScale.
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // Carried out at the end of the frame; an unknown scene is logged and nothing loads.
        public static void LoadLevel(string name)
        {
            if (Host.scenes.ContainsKey(name)) Host.pendingLoad = name;
            else Debug.Log("Scene '" + name + "' is not in the build");
        }

        public static void LoadLevel(int index)
        {
            if (Host.buildIndex.TryGetValue(index, out string name)) LoadLevel(name);
            else Debug.Log("Scene " + index + " is not in the build");
        }

        public static void OpenURL(string url)
        {
            // Only logs, unlike Unity, which opens the address in a browser.
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only logs and returns, unlike Unity, where a built player quits.
            Debug.Log("Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Excludes max, since NextDouble is below 1, unlike Unity's float Range, which can
            // return max.
            return min + (float)random.NextDouble() * (max - min);
        }

        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
