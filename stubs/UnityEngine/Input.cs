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
        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis not set up.
        /// </summary>
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static string inputString => str;
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        Alpha9,
        A = 97,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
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
        /// <summary>
        /// Open shows nothing, and done stays false until it is set.
        /// </summary>
        public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text };
        public bool done { get; set; }
        public bool wasCanceled { get; set; }
        public string text { get; set; }
    }
}
