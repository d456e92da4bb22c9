// Stand-in for the Unity engine: GUI.
using System;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
    {
        throw new NotImplementedException();
    }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
    {
        throw new NotImplementedException();
    }
        public static bool enabled { get; set; }
        public static GUISkin skin { get; set; }
    }

    public class GUIContent
    {
        public GUIContent(string text, Texture image)
    {
        throw new NotImplementedException();
    }
    }

    public static class GUILayout
    {
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static bool Button(string text, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static GUILayoutOption Height(float height)
    {
        throw new NotImplementedException();
    }
        public static GUILayoutOption Width(float width)
    {
        throw new NotImplementedException();
    }
        public static string TextField(string text, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static void BeginArea(Rect screenRect, GUIStyle style)
    {
        throw new NotImplementedException();
    }
        public static void BeginHorizontal(params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static void BeginVertical(params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static void EndArea()
    {
        throw new NotImplementedException();
    }
        public static void EndHorizontal()
    {
        throw new NotImplementedException();
    }
        public static void EndScrollView()
    {
        throw new NotImplementedException();
    }
        public static void EndVertical()
    {
        throw new NotImplementedException();
    }
        public static void FlexibleSpace()
    {
        throw new NotImplementedException();
    }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static void Label(string text, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
        public static void Label(Texture image, params GUILayoutOption[] options)
    {
        throw new NotImplementedException();
    }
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
}
