using System;
using System.Collections.Generic;
using UnityEngine;

// The window stack: the top window's method is drawn each OnGUI, with a Back button under it.
public class Window : MonoBehaviour
{
    List<Action> stack = new List<Action>();
    Action popup;
    float width = 600, height = 400;
    internal string block;

    public void Back()
    {
        if (stack.Count > 0) stack.RemoveAt(stack.Count - 1);
    }
    public void CloseWindow()
    {
        popup = null;
        stack.Clear();
    }
    public void SetupWindow(int width, int height)
    {
        this.width = width;
        this.height = height;
    }
    public void ShowWindow(Action draw, bool b)
    {
        stack.Add(draw);
    }
    // A popup shows over the windows until its OK button, which then calls onClose.
    internal void ShowPopup(object message, Action onClose)
    {
        popup = () =>
        {
            showBackButton = false;
            GUILayout.Label(message + "");
            if (GUILayout.Button("OK"))
            {
                popup = null;
                onClose?.Invoke();
            }
        };
    }
    // Input2 reads no keys while a window is open, so the next Update sees its keys through this event.
    void OnGUI()
    {
        ext.lastEvent = active ? Event.current : null;
        if (block != null) GUILayout.Label(block);
        else if (active) Draw();
    }
    void Draw()
    {
        showBackButton = true;
        backButton = null;
        GUILayout.BeginArea(new Rect(0, 0, width, height), null);
        (popup ?? stack[stack.Count - 1])();
        GUILayout.BeginHorizontal();
        backButton?.Invoke();
        if (showBackButton && GUILayout.Button("Back")) Back();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    public Action backButton { get; set; }
    public bool active => stack.Count > 0 || popup != null || block != null;
    public bool showBackButton { get; set; }
    public GUISkin unitySkin => GUI.skin;
    public static bool textControlActive => GUIUtility.keyboardControl != 0;
}
