// Stand-in for the game's web server: its API.

namespace WebApplication4
{
    public interface IController
    {
        bool Ping();
        Bundle UploadBundle(Bundle bundle, object arg2, byte[] data);
        Bundle[] GetBundles(OrderBy order, int bundleVersion);
        DownloadRes UploadBsp(byte[] data);
        MapStat[] GetMaps(OrderBy order, int mapVersion, GameType gameType, AccessLevel accessLevel);
        object RateMap(int mapId, int rate, bool b);
        object Save(PlayerStatsHost stats, string password);
        PlayerStatsHost Login(PlayerStatsLogin login);
        PlayerStatsHost Register(PlayerStatsHost stats, string password);
        string UploadFile(string fileName, byte[] data);
    }
}
