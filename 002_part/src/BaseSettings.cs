using System;

public class BaseSettings
{
    public bool debug;
    public bool disableCache;
    public bool isServer;
    public bool offline;
    public bool serverDownloadBsp;
    public bool webDebug;
    public Config config;
    public int mapVersion;
    public int mpVersion;
    public int version;
    public LogTypes logTypes;
    public virtual void Awake()
    {
        throw new NotImplementedException();
    }
}
