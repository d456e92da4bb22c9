using System;

public class xLauncher
{
    public bool isOffline => throw new NotImplementedException();
    public static string bs2 => throw new NotImplementedException();
    public static xLauncher inst => throw new NotImplementedException();
}
