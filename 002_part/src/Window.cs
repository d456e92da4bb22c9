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
    // A popup replaces the popup on top; its OK button calls onClose, else goes back.
    internal void ShowPopup(object message, Action onClose)
    {
        if (popup != null && stack.Count > 0 && stack[stack.Count - 1] == popup) Back();
        ShowWindow(popup = () =>
        {
            showBackButton = false;
            GUILayout.Label(message + "");
            if (GUILayout.Button("OK")) (onClose ?? Back)();
        }, true);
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
        stack[stack.Count - 1]();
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
    public bool active => stack.Count > 0 || block != null;
    public bool showBackButton { get; set; }
    public GUISkin unitySkin => throw new NotImplementedException();
    public static bool textControlActive => GUIUtility.keyboardControl != 0;
}
