using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Base : MonoBehaviour
{
    public static bool IsLogging(LogTypes logType)
    {
        throw new NotImplementedException();
    }
    public static bool KeyDebug(KeyCode key, string description)
    {
        throw new NotImplementedException();
    }
    public static bool KeyDebugDown(KeyCode key, string description)
    {
        throw new NotImplementedException();
    }
    public static bool TimeElapsed(float seconds)
    {
        throw new NotImplementedException();
    }
    public static IDisposable dispProfiler(string name)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator AddMethod(Action action)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator AddMethod(float seconds, Action action)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator AddMethod(Func<bool> condition, Action action)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator AddMethodRepeat(float seconds, Action action)
    {
        throw new NotImplementedException();
    }
    public static string Concat(params object[] args)
    {
        throw new NotImplementedException();
    }
    public static string ConcatTr(params object[] args)
    {
        return string.Concat(Array.ConvertAll(args, a => a is string s ? Tr(s) : a.ToStringC()));
    }
    public static string Tr(string text)
    {
        throw new NotImplementedException();
    }
    public static void AddLastError(string error)
    {
        throw new NotImplementedException();
    }
    public static void LogScreen(object message)
    {
        throw new NotImplementedException();
    }
    public static void print(params object[] args)
    {
        throw new NotImplementedException();
    }
    public Animator animator => throw new NotImplementedException();
    public Collider collider => throw new NotImplementedException();
    public static BinaryReader br => throw new NotImplementedException();
    public static BinaryWriter bw => throw new NotImplementedException();
    public static bool Android => throw new NotImplementedException();
    public static bool AndroidIOS => throw new NotImplementedException();
    public static bool chatInputEnabled { get; set; }
    public static bool exiting => throw new NotImplementedException();
    public static bool isDebug => throw new NotImplementedException();
    public static bool isLogging => throw new NotImplementedException();
    public static bool isPlaying { get; set; }
    public static bool lockCursor { get; set; }
    public static bool logConfig => throw new NotImplementedException();
    public static bool webPlayer => throw new NotImplementedException();
    public static Camera CameraMain => Camera.main;
    public static Config config => throw new NotImplementedException();
    public static float scrollWhell => throw new NotImplementedException();
    public static MemoryStream ms => throw new NotImplementedException();
    public static Settings settings { get; set; }
    public static string mainSite => throw new NotImplementedException();
    public static Transform CameraMainTransform => throw new NotImplementedException();
    public virtual AudioSource audio => throw new NotImplementedException();
}
