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
        return isDebug && Input.GetKey(key);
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
        yield return null;
        action();
    }
    public static IEnumerator AddMethod(float seconds, Action action)
    {
        for (var end = Time.time + seconds; Time.time < end;)
            yield return null;
        action();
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
        throw new NotImplementedException();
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
    public Animator animator => GetComponentInChildren<Animator>();
    public Collider collider => throw new NotImplementedException();
    public static BinaryReader br => new BinaryReader(ms);
    public static BinaryWriter bw => new BinaryWriter(ms);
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
    public static Camera CameraMain => throw new NotImplementedException();
    public static Config config => throw new NotImplementedException();
    public static float scrollWhell => Input.mouseScrollDelta.y;
    public static MemoryStream ms { get; } = new MemoryStream();
    public static Settings settings { get; set; }
    public static string mainSite => throw new NotImplementedException();
    public static Transform CameraMainTransform => Camera.main.transform;
    public virtual AudioSource audio => GetComponent<AudioSource>();
}
