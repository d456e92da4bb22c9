// Stand-in for the game's web server: the API's data classes.
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using System.Linq;
using System.Collections.Generic;

namespace WebApplication4
{
    public class Bundle
    {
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
        public string url;
    }

    public class MapStat
    {
        public AccessLevel accessLevel;
        public float rate;
        public GameType gameType;
        public Hashtable customProperties = new Hashtable();
        public int id;
        public List<Bundle> assetBunddles = new List<Bundle>();
        public MapType type;
        public string description;
        public string iconUrl;
        public string mapName;
        public string sceneUrl;
        public string uid;
        public string userName;
        public ViewCount ViewCount = new ViewCount();
        public int GetID() => (uid ?? mapName ?? "").Aggregate(17, (h, c) => h * 31 + c);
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
        public PlayerStats stats;
    }

    public class PlayerStatsLogin
    {
        public string email;
        public string password;
    }

    public class ViewCount
    {
        public int viewCountTotal;
    }
}
