using System;
using UnityEngine;

public static class GLDebug
{
    public static void RegisterPreUpdate(Action preUpdate)
    {
        Engine.beforeFrame += preUpdate;
    }
}
