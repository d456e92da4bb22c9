using System;
using System.Collections.Generic;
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
        throw new NotImplementedException();
    }
    public static bool ButtonLayout(string text, string style, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
    public static bool ButtonValidate(string text, bool valid)
    {
        throw new NotImplementedException();
    }
    public static bool ButtonValidate(string text, string error)
    {
        throw new NotImplementedException();
    }
    public static bool GlowButton(string text, bool glow, bool b, Color color, object arg5, GUIStyle style)
    {
        throw new NotImplementedException();
    }
    public static bool Toggle(bool value, string label)
    {
        return GUILayout.Toggle(value, label);
    }
    public static bool ToolbarEnum<T>(ref T value, string label = "", params T[] hidden)
    {
        throw new NotImplementedException();
    }
    public static float HorizontalSlider(string label, float value, float min, float max)
    {
        throw new NotImplementedException();
    }
    public static GUIStyle GetStyle(string name)
    {
        return styles.TryGetValue(name, out var s) ? s : styles[name] = new GUIStyle();
    }
    public static IDisposable BeginHorizontal()
    {
        throw new NotImplementedException();
    }
    public static IDisposable BeginScrollView(object key = null, bool b1 = false, bool b2 = false, bool b3 = false, int i1 = 0, int i2 = 0)
    {
        GUILayout.BeginScrollView(Vector2.zero);
        return new End(GUILayout.EndScrollView);
    }
    public static IDisposable BeginVertical(params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
    public static IDisposable BeginVertical(string style, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
    public static IDisposable BeginVerticalStyle(GUIStyle style)
    {
        throw new NotImplementedException();
    }
    public static IDisposable Center()
    {
        throw new NotImplementedException();
    }
    public static IDisposable GuiEnabled(bool enabled)
    {
        throw new NotImplementedException();
    }
    public static IDisposable StyleGUI(GUISkin skin)
    {
        throw new NotImplementedException();
    }
    public static string TextField(string label, string value)
    {
        GUILayout.Label(label);
        return GUILayout.TextField(value);
    }
    public static T ToolbarEnum2<T>(T value)
    {
        throw new NotImplementedException();
    }
    public static void Back()
    {
        win.Back();
    }
    public static void CloseWindow()
    {
        win.CloseWindow();
    }
    public static void DrawRow<T>(string header, IEnumerable<T> rows, Action<T> drawCell)
    {
        throw new NotImplementedException();
    }
    public static void Label(string text)
    {
        GUILayout.Label(text);
    }
    public static void LabelC(string label, object value)
    {
        throw new NotImplementedException();
    }
    public static void LabelFormat(string format, params object[] args)
    {
        throw new NotImplementedException();
    }
    public static void LabelRed(string text)
    {
        throw new NotImplementedException();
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
    public static void Split()
    {
        throw new NotImplementedException();
    }
    public static GUISkin guistyles => throw new NotImplementedException();
    public static List<object> guiUp { get; } = new List<object>();
    static Window m_win;
    static Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
    // The GUI window object of the scene, made when there is none.
    public static Window win => m_win ? m_win : m_win = UnityEngine.Object.FindObjectsOfType(typeof(Window)) is { Length: > 0 } a
        ? (Window)a[0] : new GameObject("Window").AddComponent<Window>();
    class End : IDisposable
    {
        Action end;
        public End(Action end) => this.end = end;
        public void Dispose() => end();
    }
}
