// Stand-in for the Unity engine: the player loop that runs the frames, and the start's input feed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static event Action beforeFrame;
    public static Dictionary<string, Action> scenes = new();
    public static List<string> drawn = new(), log = new();
    public static string prefsFile = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt");
    internal static List<GameObject> objects = new();
    internal static List<(Object o, float t)> dying = new();
    internal static List<string> clicks = new();
    internal static string typed, focus;
    internal static int mainThread = Environment.CurrentManagedThreadId;
    static Dictionary<(Type, string), MethodInfo> methods = new();

    public static void RunFrame()
    {
        mainThread = Environment.CurrentManagedThreadId;
        Action[] logs;
        lock (Debug.fromWorkers)
        {
            logs = Debug.fromWorkers.ToArray();
            Debug.fromWorkers.Clear();
        }
        foreach (var l in logs) l();
        try
        {
            beforeFrame?.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        Time.Advance();
        var all = Live();
        foreach (var b in all)
            if (b.isActiveAndEnabled && !b.started)
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
            }
        // Catches up in 0.02 s steps with no cap, where Unity stops at Time.maximumDeltaTime, so a
        // large timeScale runs many steps in one frame.
        while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
        {
            Time.fixedTime += Time.fixedDeltaTime;
            Each(all, "FixedUpdate");
            foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody))) r.Step();
        }
        // A scene's button is clicked by its object's name; the event system runs before the scripts' updates.
        foreach (var b in objects.ToArray().SelectMany(g => g.comps).OfType<UI.Button>().Where(b => b.isActiveAndEnabled && clicks.Remove(b.name)).ToArray())
            b.onClick.Invoke();
        Each(all, "Update");
        foreach (var b in all)
            if (b && b.gameObject.activeInHierarchy)
            {
                foreach (var c in b.routines.ToArray()) if (c.frame < Time.frameCount) Step(b, c);
                foreach (var i in b.invokes.Where(i => i.t <= Time.time).ToArray())
                {
                    b.invokes.Remove(i);
                    Send(b, i.m);
                }
            }
        Each(all, "LateUpdate");
        // Called every frame here; Unity calls OnDrawGizmos only in the editor's views.
        Each(all, "OnDrawGizmos");
        // OnRenderImage gets null for both textures here; Unity passes the source and destination
        // render textures.
        foreach (var b in all)
            if (b.isActiveAndEnabled && b.GetComponent<Camera>() is { enabled: true }) Send(b, "OnRenderImage", null, null);
        drawn.Clear();
        GUI.label = null;
        // One event per frame, with key down before key up before repaint, so OnGUI runs once;
        // Unity calls it for each event, including a layout pass.
        Event.current = new Event
        {
            type = Input.down.Count > 0 ? EventType.KeyDown : Input.up.Count > 0 ? EventType.KeyUp : EventType.Repaint,
            keyCode = Input.down.Concat(Input.up).FirstOrDefault()
        };
        GUIUtility.focused = false;
        Each(Live(), "OnGUI");
        GUIUtility.wasFocused = GUIUtility.focused;
        Event.current = null;
        clicks.Clear();
        typed = null;
        foreach (var d in dying.Where(d => d.t <= Time.time).ToArray())
        {
            dying.Remove(d);
            Object.DestroyImmediate(d.o);
        }
        Input.down.Clear();
        Input.up.Clear();
        Input.str = "";
    }

    // Behaviours in creation order, after their classes' DefaultExecutionOrder.
    static List<MonoBehaviour> Live() => objects.ToArray().SelectMany(g => g.comps).OfType<MonoBehaviour>()
        .OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();

    static void Each(List<MonoBehaviour> all, string m)
    {
        foreach (var b in all) if (b.isActiveAndEnabled) Send(b, m);
    }

    internal static void Step(MonoBehaviour b, Coroutine c)
    {
        c.frame = Time.frameCount;
        if (c.wait is Coroutine n && !n.done) return;
        try
        {
            if (!c.r.MoveNext())
            {
                c.done = true;
                b.routines.Remove(c);
                return;
            }
        }
        catch (Exception e)
        {
            c.done = true;
            b.routines.Remove(c);
            Debug.LogException(e);
            return;
        }
        c.wait = c.r.Current is IEnumerator e2 ? b.StartCoroutine(e2) : c.r.Current;
    }

    internal static object Send(Component c, string m, params object[] args)
    {
        var k = (c.GetType(), m + args.Length);
        if (!methods.TryGetValue(k, out var mi))
        {
            for (var t = c.GetType(); mi == null && t != null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == m && x.GetParameters().Length == args.Length);
            methods[k] = mi;
        }
        try
        {
            return mi?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return null;
        }
    }

    internal static void Wake(Component c)
    {
        if (c is MonoBehaviour m && !m.awoken)
        {
            m.awoken = true;
            Send(c, "Awake");
        }
        if (c is Behaviour b && b.on && c) Send(c, "OnEnable");
    }

    internal static void Activate(GameObject g, bool on)
    {
        foreach (var c in g.comps.ToArray())
            if (on) Wake(c);
            else if (c is Behaviour b && b.on)
            {
                Send(c, "OnDisable");
                (c as MonoBehaviour)?.routines.Clear();
            }
        foreach (var k in g.tr.kids.ToArray()) if (k.go.self) Activate(k.go, on);
    }

    public static void SendToAll(string method, params object[] args)
    {
        foreach (var b in Live()) if (b.isActiveAndEnabled) Send(b, method, args);
    }

    public static void Reset()
    {
        foreach (var g in objects.ToArray()) if (g && g.tr.up is null) Object.DestroyImmediate(g);
        objects.Clear();
        dying.Clear();
        Time.Reset();
        Input.held.Clear();
        Input.down.Clear();
        Input.up.Clear();
        Input.str = "";
        clicks.Clear();
        typed = focus = null;
        mainThread = Environment.CurrentManagedThreadId;
        GUI.enabled = true;
        drawn.Clear();
        log.Clear();
        SceneManager.active = "";
        prefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    public static void KeyDown(KeyCode k)
    {
        Input.held.Add(k);
        Input.down.Add(k);
    }

    public static void KeyUp(KeyCode k)
    {
        Input.held.Remove(k);
        Input.up.Add(k);
    }

    public static void Type(string text) => Input.str = typed = text;

    public static void Click(string text) => clicks.Add(text);
}
