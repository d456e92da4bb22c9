using System;

public class xLauncher
{
    public bool isOffline => throw new NotImplementedException();
    // The host's map file: the local file behind the room's map URL.
    public static string bs2 => new Uri(new Uri(Base.mainSite), bs.roomSettings.map.sceneUrl).LocalPath;
    public static xLauncher inst => throw new NotImplementedException();
}
