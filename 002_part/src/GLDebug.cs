using System;
using UnityEngine;

// Runs the registered actions each frame before the other behaviours' updates.
[DefaultExecutionOrder(-1000)]
public class GLDebug : MonoBehaviour
{
    static GLDebug i;
    Action preUpdate;

    public static void RegisterPreUpdate(Action preUpdate)
    {
        if (!i) DontDestroyOnLoad(i = new GameObject("GLDebug").AddComponent<GLDebug>());
        i.preUpdate += preUpdate;
    }

    void Update()
    {
        preUpdate();
    }
}
