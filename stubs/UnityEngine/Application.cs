// Stand-in for the Unity engine: Application.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event Application.LogCallback logMessageReceived;
        public static void ExternalCall(string functionName, params object[] args)
    {
        throw new NotImplementedException();
    }
        public static void Quit()
    {
        throw new NotImplementedException();
    }
        public static bool isEditor => throw new NotImplementedException();
        public static int targetFrameRate { get; set; }
        public static string absoluteURL => throw new NotImplementedException();
        public static string streamingAssetsPath => throw new NotImplementedException();
    }

    public class AsyncOperation
    {
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
    {
        throw new NotImplementedException();
    }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
    {
        throw new NotImplementedException();
    }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        throw new NotImplementedException();
    }
        public static void DrawRay(Vector3 start, Vector3 dir)
    {
        throw new NotImplementedException();
    }
        public static void Log(object message)
    {
        throw new NotImplementedException();
    }
        public static void LogError(object message, Object context)
    {
        throw new NotImplementedException();
    }
        public static void LogError(object message)
    {
        throw new NotImplementedException();
    }
        public static void LogException(Exception exception)
    {
        throw new NotImplementedException();
    }
        public static void LogWarning(object message)
    {
        throw new NotImplementedException();
    }
    }

    public enum DeviceType
    {
    }

    public enum FullScreenMode
    {
        FullScreenWindow = 1,
    }

    public enum LogType
    {
        Error = 0,
        Log = 3,
        Exception = 4,
    }

    public static class PlayerPrefs
    {
        public static bool HasKey(string key)
    {
        throw new NotImplementedException();
    }
        public static int GetInt(string key, int defaultValue)
    {
        throw new NotImplementedException();
    }
        public static int GetInt(string key)
    {
        throw new NotImplementedException();
    }
        public static string GetString(string key)
    {
        throw new NotImplementedException();
    }
        public static void DeleteAll()
    {
        throw new NotImplementedException();
    }
        public static void Save()
    {
        throw new NotImplementedException();
    }
        public static void SetInt(string key, int value)
    {
        throw new NotImplementedException();
    }
        public static void SetString(string key, string value)
    {
        throw new NotImplementedException();
    }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public struct Resolution
    {
        public int height { get; set; }
        public int width { get; set; }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
    {
        throw new NotImplementedException();
    }
        public static T Load<T>(string path) where T : Object
    {
        throw new NotImplementedException();
    }
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
    {
        throw new NotImplementedException();
    }
        public static int height => throw new NotImplementedException();
        public static int width => throw new NotImplementedException();
        public static Resolution currentResolution => throw new NotImplementedException();
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType => throw new NotImplementedException();
        public static string deviceName => throw new NotImplementedException();
        public static string deviceUniqueIdentifier => throw new NotImplementedException();
        public static string operatingSystem => throw new NotImplementedException();
    }

    public static class Time
    {
        public static float deltaTime => throw new NotImplementedException();
        public static float fixedDeltaTime => throw new NotImplementedException();
        public static float realtimeSinceStartup => throw new NotImplementedException();
        public static float smoothDeltaTime => throw new NotImplementedException();
        public static float time => throw new NotImplementedException();
        public static float timeScale { get; set; }
    }
}
