/*
 * Thin wrappers over Unity's immediate-mode GUILayout, which must run inside OnGUI. Layout groups
 * and state changes return an End object, so a using block closes the group or restores
 * GUI.enabled or GUI.skin when it leaves. Nested scopes then close in reverse order. Window-level
 * calls such as ShowWindow, ShowPopup, Back and CloseWindow go to one Window component, which is
 * found in the scene or added to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuiClasses
{
    public static bool Button(string text)
    {
        return GUILayout.Button(text);
    }
    public static bool ButtonLayout(GUIContent content, string style, params GUILayoutOption[] options)
    {
        return GUILayout.Button(content.text);
    }
    public static bool ButtonLayout(string text, string style, params GUILayoutOption[] options)
    {
        return GUILayout.Button(text);
    }
    /// <summary>
    /// Draws the button disabled when valid is false, and a disabled control reports no click, so
    /// the caller sees clicks only on valid input.
    /// </summary>
    public static bool ButtonValidate(string text, bool valid)
    {
        using (GuiEnabled(valid))
            return Button(text);
    }
    /// <summary>
    /// An empty error counts as valid; any other text is shown above the button and disables it.
    /// </summary>
    public static bool ButtonValidate(string text, string error)
    {
        if (error != "") LabelRed(error);
        return ButtonValidate(text, error == "");
    }
    public static bool GlowButton(string text, bool glow, bool b, Color color, object arg5, GUIStyle style)
    {
        return GUILayout.Button(glow ? "[*]" + text : "[ ]" + text);
    }
    public static bool Toggle(bool value, string label)
    {
        return GUILayout.Toggle(value, label);
    }
    /// <summary>
    /// Draws one tab per enum name not listed in hidden, writes the chosen value back, and returns
    /// true only on a change. With names A, B and C, hidden B and value C, the tabs are A and C,
    /// with C at index 1; clicking A sets value to A and returns true.
    /// </summary>
    public static bool ToolbarEnum<T>(ref T value, string label = "", params T[] hidden)
    {
        var names = Enum.GetNames(typeof(T)).Where(a => !hidden.Any(h => h.ToString() == a)).ToArray();
        var i = GUILayout.Toolbar(Array.IndexOf(names, value.ToString()), names);
        // A hidden current value has no tab, so IndexOf gives -1 and no tab is lit; -1 coming back
        // leaves value as it is.
        if (i < 0 || names[i] == value.ToString()) return false;
        value = (T)Enum.Parse(typeof(T), names[i]);
        return true;
    }
    public static float HorizontalSlider(string label, float value, float min, float max)
    {
        GUILayout.Label(label + ": " + value);
        return GUI.HorizontalSlider(default, value, min, max);
    }
    public static GUIStyle GetStyle(string name)
    {
        // The first request for a name stores a new default GUIStyle, so later calls get that same
        // object to customise.
        return styles.TryGetValue(name, out var s) ? s : styles[name] = new GUIStyle();
    }
    public static IDisposable BeginHorizontal()
    {
        GUILayout.BeginHorizontal();
        return new End(GUILayout.EndHorizontal);
    }
    public static IDisposable BeginScrollView(object key = null, bool b1 = false, bool b2 = false, bool b3 = false, int i1 = 0, int i2 = 0)
    {
        GUILayout.BeginScrollView(Vector2.zero);
        return new End(GUILayout.EndScrollView);
    }
    public static IDisposable BeginVertical(params GUILayoutOption[] options)
    {
        GUILayout.BeginVertical();
        return new End(GUILayout.EndVertical);
    }
    public static IDisposable BeginVertical(string style, params GUILayoutOption[] options)
    {
        return BeginVertical();
    }
    public static IDisposable BeginVerticalStyle(GUIStyle style)
    {
        return BeginVertical();
    }
    public static IDisposable Center()
    {
        return BeginHorizontal();
    }
    /// <summary>
    /// ANDs with the current state, so a nested scope can disable controls but never re-enable
    /// them; disposing puts back the exact earlier value.
    /// </summary>
    public static IDisposable GuiEnabled(bool enabled)
    {
        var old = GUI.enabled;
        GUI.enabled = old && enabled;
        return new End(() => GUI.enabled = old);
    }
    public static IDisposable StyleGUI(GUISkin skin)
    {
        var old = GUI.skin;
        GUI.skin = skin;
        return new End(() => GUI.skin = old);
    }
    public static string TextField(string label, string value)
    {
        GUILayout.Label(label);
        return GUILayout.TextField(value);
    }
    /// <summary>
    /// Value-returning form of ToolbarEnum, for callers without a ref variable.
    /// </summary>
    public static T ToolbarEnum2<T>(T value)
    {
        ToolbarEnum(ref value);
        return value;
    }
    public static void Back()
    {
        win.Back();
    }
    public static void CloseWindow()
    {
        win.CloseWindow();
    }
    /// <summary>
    /// Stacks the header and each row's drawCell output in one vertical group.
    /// </summary>
    public static void DrawRow<T>(string header, IEnumerable<T> rows, Action<T> drawCell)
    {
        using (BeginVertical())
        {
            Label(header);
            foreach (var a in rows) drawCell(a);
        }
    }
    public static void Label(string text)
    {
        GUILayout.Label(text);
    }
    public static void LabelC(string label, object value)
    {
        Label(label + value);
    }
    public static void LabelFormat(string format, params object[] args)
    {
        Label(string.Format(format, args));
    }
    public static void LabelRed(string text)
    {
        Label(text);
    }
    public static void SelectAll(int length)
    {
        // The stand-in's text fields keep no selection.
    }
    public static void ShowPopup(object message, Action onClose = null)
    {
        win.ShowPopup(message, onClose);
    }
    public static void ShowWindow(Action draw)
    {
        win.ShowWindow(draw, false);
    }
    /// <summary>
    /// Closes the current horizontal group and opens a new one. It must be called inside
    /// BeginHorizontal, whose End then closes the second group.
    /// </summary>
    public static void Split()
    {
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
    }
    public static GUISkin guistyles => GUI.skin;
    public static List<object> guiUp { get; } = new List<object>();
    /// <summary>
    /// The cached Window. Unity's null check treats a destroyed one as missing, so win finds or
    /// creates it again.
    /// </summary>
    static Window m_win;
    static Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
    // The GUI window object of the scene, made when there is none.
    public static Window win => m_win ? m_win : m_win = UnityEngine.Object.FindObjectsOfType(typeof(Window)) is { Length: > 0 } a
        ? (Window)a[0] : new GameObject("Window").AddComponent<Window>();
    /// <summary>
    /// Every Begin and scope helper hands its matching end call here, and Dispose runs it.
    /// </summary>
    class End : IDisposable
    {
        Action end;
        public End(Action end) => this.end = end;
        public void Dispose() => end();
    }
}
