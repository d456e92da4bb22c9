using System;
using UnityEngine;

public class Web
{
    public Web(string url, object arg2 = null)
    {
        throw new NotImplementedException();
    }
    public static bool offline { get; set; }
    public static float downloadTime => throw new NotImplementedException();
    public static Web lastWeb => throw new NotImplementedException();
    public WWW w => throw new NotImplementedException();
}
