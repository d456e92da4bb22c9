using System.Collections;
using UnityEngine;

// Wraps the engine's WWW; yielding a Web waits for its download.
public class Web : IEnumerator
{
    int step;
    public Web(string url, object arg2 = null)
    {
        w = new WWW(url);
        lastWeb = this;
        downloadTime = Time.time;
    }
    public static bool offline { get; set; }
    public static float downloadTime { get; private set; }
    public static Web lastWeb { get; private set; }
    public WWW w { get; }
    public object Current => w;
    public bool MoveNext() => step++ == 0;
    public void Reset() => step = 0;
}
