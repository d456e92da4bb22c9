// Stand-in for the Unity engine: Input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
    }

    public enum EventType
    {
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), down = new(), up = new();
        internal static string str = "";
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static Vector2 mouseScrollDelta { get; set; }
        public static Dictionary<string, float> axes = new();
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static string inputString => str;
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha3 = 51,
        Alpha4 = 52,
        A = 97,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        J = 106,
        K = 107,
        M = 109,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        W = 119,
        X = 120,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        LeftShift = 304,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
    }

    // The phone's on-screen keyboard.
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text };
        public bool done { get; set; }
        public bool wasCanceled { get; set; }
        public string text { get; set; }
    }
}
