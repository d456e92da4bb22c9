using System;
using UnityEngine;

public class Window
{
    public void Back()
    {
        throw new NotImplementedException();
    }
    public void CloseWindow()
    {
        throw new NotImplementedException();
    }
    public void SetupWindow(int width, int height)
    {
        throw new NotImplementedException();
    }
    public void ShowWindow(Action draw, bool b)
    {
        throw new NotImplementedException();
    }
    public Action backButton { get; set; }
    public bool active => throw new NotImplementedException();
    public bool showBackButton { get; set; }
    public GUISkin unitySkin => throw new NotImplementedException();
    public static bool textControlActive => throw new NotImplementedException();
}
