// Stand-in for the game's web server: the API's data classes.
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;

namespace WebApplication4
{
    public class Bundle
    {
        public Bundle()
    {
        throw new NotImplementedException();
    }
        public AccessLevel accesLevel;
        public bool isCrypt;
        public bool local;
        public byte[] bytes;
        public float rate;
        public int bundleVersion;
        public int id;
        public string iconUrl;
        public string name;
        public string userName;
    }

    public class DownloadRes
    {
    }

    public class MapStat
    {
        public MapStat()
    {
        throw new NotImplementedException();
    }
        public AccessLevel accessLevel;
        public float rate;
        public GameType gameType;
        public Hashtable customProperties;
        public int id;
        public List<Bundle> assetBunddles;
        public MapType type;
        public string description;
        public string iconUrl;
        public string mapName;
        public string mapUrl;
        public string sceneUrl;
        public string uid;
        public string userName;
        public ViewCount ViewCount;
        public int GetID()
    {
        throw new NotImplementedException();
    }
    }

    public enum MapType
    {
        Guest = 0,
        Public = 1,
    }

    public enum OrderBy
    {
        Date = 0,
        Featured = 1,
    }

    public class PlayerStatsHost
    {
        public object country;
        public ObscuredInt id;
    }

    public class PlayerStatsLogin
    {
        public PlayerStatsLogin()
    {
        throw new NotImplementedException();
    }
        public string email;
        public string password;
    }

    public class ViewCount
    {
        public int viewCountTotal;
    }
}
