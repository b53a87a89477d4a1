// Stand-in for Unity's platform services (UnityEngine): time, input, the device's settings and
// storage, the console and the game service's achievements screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        // True for the one frame after the host releases the key.
        public static bool GetKeyUp(KeyCode key) { return Engine.released.Contains(key); }
    }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // The device's storage, kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    // The game service's achievements screen can't be had here; asking for it is printed.
    public static class Social
    {
        public static void ShowAchievementsUI() { Console.WriteLine("Social: the achievements screen was asked for"); }
    }

    public class AndroidJavaObject { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Global's using needs this namespace to hold a type.
    public interface ISocialPlatform { }
}
