// Stand-in for the Unity engine: GUI.

namespace UnityEngine;

public static class GUI
{
    internal static string label;
    internal static void Draw(string kind, string text)
    {
        Engine.drawn.Add(kind + ": " + text);
        label = kind == "Label" ? text : null;
    }
    internal static bool Clicked(string text) => enabled && Engine.clicks.Remove(text);
    internal static bool Focus(string name)
    {
        if (name != null && Engine.clicks.Remove(name)) Engine.focus = name;
        return Engine.focus == name;
    }
    /// <summary>
    /// The rect is ignored: a click matches by the button's text, unlike Unity, which hit-tests the
    /// mouse against position.
    /// </summary>
    public static bool Button(Rect position, string text)
    {
        Draw("Button", text);
        return Clicked(text);
    }
    // Clicked by the label drawn before it ("Slider" when there is none), it takes the next typed number.
    public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
    {
        if (Focus(label ?? "Slider") && float.TryParse(Engine.typed, out var typed))
        {
            value = typed;
            Engine.typed = null;
        }
        value = Mathf.Clamp(value, leftValue, rightValue);
        Draw("Slider", value.ToString());
        return value;
    }
    public static bool enabled { get; set; } = true;
    public static GUISkin skin { get; set; } = new() { box = new(), window = new() };
}

public class GUIContent
{
    public string text;
    public Texture image;
    public GUIContent(string text, Texture image)
    {
        this.text = text;
        this.image = image;
    }
}

public static class GUIUtility
{
    internal static bool focused, wasFocused;
    /// <summary>
    /// This gives 1 or 0 from wasFocused, unlike Unity, which gives the ID of the control with
    /// keyboard focus.
    /// </summary>
    public static int keyboardControl => wasFocused ? 1 : 0;
}

public static class GUILayout
{
    public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Button(default, text);
    public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(default, text);
    public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
    {
        if (GUI.Clicked(text)) value = !value;
        GUI.Draw("Toggle", (value ? "[x] " : "[ ] ") + text);
        return value;
    }
    /// <summary>
    /// Height and Width ignore their size, unlike Unity, where the option fixes it.
    /// </summary>
    public static GUILayoutOption Height(float height) => new();
    public static GUILayoutOption Width(float width) => new();
    // Typed text goes on the end of the text; a backspace deletes its last character.
    public static string TextField(string text, params GUILayoutOption[] options)
    {
        var focused = GUI.Focus(GUI.label);
        if (Engine.typed != null && (Engine.focus == null || focused))
        {
            foreach (var c in Engine.typed)
                if (c == '\b') text = text[..System.Math.Max(0, text.Length - 1)];
                else if (c != '\n') text += c;
            Engine.typed = null;
        }
        if (focused) GUIUtility.focused = true;
        GUI.Draw("TextField", text);
        return text;
    }
    public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
    {
        GUI.Draw("Toolbar", string.Join(" | ", System.Linq.Enumerable.Select(texts, (t, i) => i == selected ? "[" + t + "]" : t)));
        var c = System.Array.FindIndex(texts, GUI.Clicked);
        return c < 0 ? selected : c;
    }
    /// <summary>
    /// This returns the position unchanged, unlike Unity, which returns it as scrolled by the user.
    /// </summary>
    public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
    public static void BeginArea(Rect screenRect, GUIStyle style) { }
    public static void BeginHorizontal(params GUILayoutOption[] options) { }
    public static void BeginVertical(params GUILayoutOption[] options) { }
    public static void EndArea() { }
    public static void EndHorizontal() { }
    public static void EndScrollView() { }
    public static void EndVertical() { }
    public static void FlexibleSpace() { }
    public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("Label", text);
    public static void Label(string text, params GUILayoutOption[] options) => GUI.Draw("Label", text);
    public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Draw("Label", image ? image.name : "");
}

public class GUILayoutOption
{
}

public class GUISkin : Object
{
    public GUIStyle box { get; set; }
    public GUIStyle window { get; set; }
}

public class GUIStyle
{
}

public class GUIText : Behaviour
{
    public string text { get; set; }
}
