// Stand-in for the Unity engine: Application.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event Application.LogCallback logMessageReceived;
    internal static void Raise(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
    /// <summary>
    /// Throws here, where Unity calls a function of the hosting web page.
    /// </summary>
    public static void ExternalCall(string functionName, params object[] args)
    {
        throw new NotImplementedException();
    }
    /// <summary>
    /// Ends the process at once, without sending OnApplicationQuit to scripts as Unity does.
    /// </summary>
    public static void Quit() => Environment.Exit(0);
    public static bool isEditor => false;
    public static int targetFrameRate { get; set; } = -1;
    public static string absoluteURL => "";
    public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
}

public class AsyncOperation
{
}

public static class Debug
{
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    public static void DrawRay(Vector3 start, Vector3 dir) { }
    internal static List<Action> fromWorkers = new();
    static void Write(LogType t, object m, string st)
    {
        var s = m?.ToString() ?? "Null";
        // A worker thread's message is handed on at the next frame, on the main thread, as Unity does.
        if (Environment.CurrentManagedThreadId != Engine.mainThread)
        {
            lock (fromWorkers) fromWorkers.Add(() => Write(t, s, st));
            return;
        }
        Engine.log.Add(t + ": " + s + (t == LogType.Exception ? "\n" + st : ""));
        Application.Raise(s, st, t);
    }
    static string Trace => new StackTrace(2, true).ToString();
    public static void Log(object message) => Write(LogType.Log, message, Trace);
    public static void LogError(object message, Object context) => Write(LogType.Error, message, Trace);
    public static void LogError(object message) => Write(LogType.Error, message, Trace);
    public static void LogException(Exception exception) =>
        Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
    public static void LogWarning(object message) => Write(LogType.Warning, message, Trace);
}

public enum DeviceType
{
    Desktop = 3,
}

public enum FullScreenMode
{
    FullScreenWindow = 1,
}

public enum LogType
{
    Error = 0,
    Warning = 2,
    Log = 3,
    Exception = 4,
}

public static class PlayerPrefs
{
    static Dictionary<string, string> d;
    static string file;
    static Dictionary<string, string> D
    {
        get
        {
            if (file != Engine.prefsFile)
            {
                file = Engine.prefsFile;
                var json = File.Exists(file) ? File.ReadAllText(file) : "";
                d = json.Trim() != "" ? JsonSerializer.Deserialize<Dictionary<string, string>>(json) : new();
            }
            return d;
        }
    }
    public static bool HasKey(string key) => D.ContainsKey(key);
    public static int GetInt(string key, int defaultValue) => D.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
    public static int GetInt(string key) => GetInt(key, 0);
    public static string GetString(string key) => D.TryGetValue(key, out var v) ? v : "";
    public static void DeleteAll()
    {
        D.Clear();
        Save();
    }
    public static void Save() => File.WriteAllText(Engine.prefsFile, JsonSerializer.Serialize(D));
    public static void SetInt(string key, int value) => SetString(key, value.ToString());
    /// <summary>
    /// Every set writes the whole file at once here; Unity keeps changes in memory until Save or
    /// quit.
    /// </summary>
    public static void SetString(string key, string value)
    {
        D[key] = value;
        Save();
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
    /// <summary>
    /// Always null here, where Unity loads the asset at that path from a Resources folder.
    /// </summary>
    public static Object Load(string path, Type systemTypeInstance) => null;
    public static T Load<T>(string path) where T : Object => null;
}

public static class Screen
{
    static Resolution r = new() { width = 1024, height = 768 };
    public static void SetResolution(int width, int height, FullScreenMode fullscreenMode) => r = new() { width = width, height = height };
    public static int height => r.height;
    public static int width => r.width;
    /// <summary>
    /// Gives the window size set above; in Unity this is the monitor's current mode.
    /// </summary>
    public static Resolution currentResolution => r;
}

public static class SystemInfo
{
    public static DeviceType deviceType => DeviceType.Desktop;
    public static string deviceName => Environment.MachineName;
    public static string deviceUniqueIdentifier =>
        Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(deviceName + Environment.UserName))).ToLower();
    public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
}

public static class Time
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    internal static float fixedTime;
    /// <summary>
    /// Each frame counts as exactly 1/60 s of scaled time, whatever real time has passed; Unity
    /// measures the real frame time.
    /// </summary>
    internal static void Advance()
    {
        deltaTime = timeScale / 60f;
        time += deltaTime;
        frameCount++;
    }
    internal static void Reset()
    {
        time = fixedTime = deltaTime = frameCount = 0;
        timeScale = 1;
    }
    public static int frameCount { get; private set; }
    public static float deltaTime { get; private set; }
    public static float fixedDeltaTime => 0.02f;
    public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    public static float smoothDeltaTime => deltaTime;
    public static float time { get; private set; }
    public static float timeScale { get; set; } = 1;
}
