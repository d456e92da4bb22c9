/*
 * Static helpers and shared state, plus a few component lookups for subclasses. It covers
 * debug-key and frame-timing checks, profiler scopes for using blocks, and coroutines that run an
 * action later, on a condition or every frame. It also joins strings, logs to the console or a
 * screen buffer, and reads flags from the Settings object. Several members read settings, so it
 * must be assigned first. The binary reader and writer wrap one shared MemoryStream.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Base : MonoBehaviour
{
    /// <summary>
    /// Tests the flag bits of settings.logTypes: with logTypes set to Err, IsLogging(Err) is true,
    /// and a call with no Err bit is false.
    /// </summary>
    public static bool IsLogging(LogTypes logType)
    {
        return (settings.logTypes & logType) != 0;
    }
    public static bool KeyDebug(KeyCode key, string description)
    {
        // Stays true every frame the key is held, but only while settings.debug is on.
        return isDebug && Input.GetKey(key);
    }
    public static bool KeyDebugDown(KeyCode key, string description)
    {
        // Debug keys are held with LeftShift, so plain play keys never fire them.
        if (!Input.GetKeyDown(key) || !Input.GetKey(KeyCode.LeftShift)) return false;
        print("debug key: " + description);
        return true;
    }
    /// <summary>
    /// True only on the frame that crosses a multiple of seconds. With seconds 2, Time.time 4.01
    /// and deltaTime 0.02, the quotients truncate to 2 and 1, so it fires.
    /// </summary>
    public static bool TimeElapsed(float seconds)
    {
        return (int)(Time.time / seconds) != (int)((Time.time - Time.deltaTime) / seconds);
    }
    /// <summary>
    /// Meant for a using block: disposing the returned Sample ends the sample begun here, keeping
    /// Begin and End paired.
    /// </summary>
    public static IDisposable dispProfiler(string name)
    {
        UnityEngine.Profiling.Profiler.BeginSample(name);
        return new Sample();
    }
    class Sample : IDisposable
    {
        public void Dispose() => UnityEngine.Profiling.Profiler.EndSample();
    }
    /// <summary>
    /// Runs action on the frame after the coroutine starts.
    /// </summary>
    public static IEnumerator AddMethod(Action action)
    {
        yield return null;
        action();
    }
    /// <summary>
    /// Polls each frame until seconds of Time.time have passed. With seconds of zero or less, the
    /// loop never yields and action runs at once.
    /// </summary>
    public static IEnumerator AddMethod(float seconds, Action action)
    {
        for (var end = Time.time + seconds; Time.time < end;)
            yield return null;
        action();
    }
    /// <summary>
    /// Checks condition before the first yield, so an already true condition runs action without
    /// waiting a frame.
    /// </summary>
    public static IEnumerator AddMethod(Func<bool> condition, Action action)
    {
        while (!condition()) yield return null;
        action();
    }
    /// <summary>
    /// Calls action every frame for seconds, the first time immediately; with zero or less it is
    /// never called.
    /// </summary>
    public static IEnumerator AddMethodRepeat(float seconds, Action action)
    {
        for (var end = Time.time + seconds; Time.time < end;)
        {
            action();
            yield return null;
        }
    }
    public static string Concat(params object[] args)
    {
        return string.Concat(args);
    }
    public static string ConcatTr(params object[] args)
    {
        // Strings go through Tr and every other argument through ToStringC before they are joined.
        return string.Concat(Array.ConvertAll(args, a => a is string s ? Tr(s) : a.ToStringC()));
    }
    public static string Tr(string text)
    {
        return text;
    }
    public static void AddLastError(string error)
    {
        // The assignment's value is error itself, so the same text is both stored in LastError and
        // logged.
        Debug.LogError(bs._Loader.LastError = error);
    }
    public static void LogScreen(object message)
    {
        // Lines queue in bs.sbuilder only while some log type is enabled.
        if (isLogging) bs.sbuilder.Append(message).Append('\n');
    }
    public static void print(params object[] args)
    {
        Debug.Log(string.Join(" ", args));
    }
    /// <summary>
    /// Looked up afresh on every access; the animator lookup also searches child objects.
    /// </summary>
    public Animator animator => GetComponentInChildren<Animator>();
    public Collider collider => GetComponent<Collider>();
    /// <summary>
    /// Each access makes a new reader or writer over the one shared ms, so all of them move the
    /// same stream position.
    /// </summary>
    public static BinaryReader br => new BinaryReader(ms);
    public static BinaryWriter bw => new BinaryWriter(ms);
    public static bool Android => OperatingSystem.IsAndroid();
    public static bool AndroidIOS => Android || OperatingSystem.IsIOS();
    public static bool chatInputEnabled { get; set; }
    public static bool exiting => !isPlaying;
    public static bool isDebug => settings.debug;
    public static bool isLogging => settings.logTypes != 0;
    public static bool isPlaying { get; set; }
    public static bool lockCursor { get; set; }
    public static bool logConfig { get; set; }
    public static bool webPlayer => OperatingSystem.IsBrowser();
    public static Camera CameraMain => Camera.main;
    public static Config config => settings.config;
    public static float scrollWhell => Input.mouseScrollDelta.y;
    public static MemoryStream ms { get; } = new MemoryStream();
    /// <summary>
    /// isDebug, isLogging, IsLogging and config all read settings, so it must be assigned before
    /// any of them is used.
    /// </summary>
    public static Settings settings { get; set; }
    // The site folder (a path or file:// URL ending in /): the start program or a test points it at this machine.
    public static string mainSite { get; set; } = new Uri(Path.GetFullPath("site") + "/").AbsoluteUri;
    public static Transform CameraMainTransform => Camera.main.transform;
    public virtual AudioSource audio => GetComponent<AudioSource>();
}
