/*
 * Inspector fields for debug, server, offline, logging and version options, plus a Config. Awake
 * is virtual and empty, for subclasses to extend.
 */
using UnityEngine;

public class BaseSettings : MonoBehaviour
{
    public bool debug;
    public bool disableCache;
    public bool isServer;
    public bool offline;
    public bool serverDownloadBsp;
    public bool webDebug;
    public Config config = new Config();
    public int mapVersion;
    public int mpVersion;
    public int version;
    public LogTypes logTypes;
    public virtual void Awake()
    {
    }
}
