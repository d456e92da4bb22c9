// Stand-in for the game's web server: an in-memory server over the site folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WebApplication4
{
    public class Controller : IController
    {
        string site;
        Dictionary<string, (string hash, PlayerStatsHost stats)> accounts = new Dictionary<string, (string, PlayerStatsHost)>(StringComparer.OrdinalIgnoreCase);
        List<Bundle> bundles = new List<Bundle>();
        Dictionary<int, List<int>> ratings = new Dictionary<int, List<int>>();
        HashSet<int> featured = new HashSet<int>();

        public Controller(string site)
        {
            this.site = Path.GetFullPath(site);
        }

        static PlayerStatsHost Copy(PlayerStatsHost a) => fastJSON.JSON.DeepCopy(a);

        string Write(string folder, string name, byte[] data)
        {
            var path = Path.Combine(site, folder, Path.GetFileName(name));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }

        public bool Ping() => true;

        public PlayerStatsHost Register(PlayerStatsHost stats, string password)
        {
            var email = stats.stats.email;
            if (accounts.ContainsKey(email)) throw new Exception("Email " + email + " is already registered");
            accounts[email] = (bs.HashPassword(password), Copy(stats));
            return stats;
        }

        public PlayerStatsHost Login(PlayerStatsLogin login)
        {
            if (!accounts.TryGetValue(login.email, out var a)) throw new Exception("Unknown email " + login.email);
            if (a.hash != bs.HashPassword(login.password)) throw new Exception("Wrong password");
            return Copy(a.stats);
        }

        public object Save(PlayerStatsHost stats, string password)
        {
            var email = stats.stats.email;
            if (!accounts.TryGetValue(email, out var a) || a.hash != bs.HashPassword(password)) throw new Exception("Wrong email or password");
            accounts[email] = (a.hash, Copy(stats));
            return stats;
        }

        public MapStat[] GetMaps(OrderBy order, int mapVersion, GameType gameType, AccessLevel accessLevel)
        {
            var files = new[] { "maps", "uploads/maps" }.Select(a => Path.Combine(site, a)).Where(Directory.Exists)
                .SelectMany(a => Directory.GetFiles(a, "*", SearchOption.AllDirectories)).Where(a => !a.EndsWith(".png")).Select(a => new FileInfo(a));
            var maps = files.Select(f =>
            {
                var m = new MapStat
                {
                    mapName = Path.GetFileNameWithoutExtension(f.Name),
                    uid = Path.GetRelativePath(site, f.FullName),
                    sceneUrl = f.FullName,
                    // a map's icon is a .png of its name beside it
                    iconUrl = File.Exists(Path.ChangeExtension(f.FullName, ".png")) ? Path.ChangeExtension(f.FullName, ".png") : null,
                    accessLevel = AccessLevel.Public,
                    type = f.FullName.StartsWith(Path.Combine(site, "uploads")) ? MapType.Guest : MapType.Public,
                    // a map in a folder named after a game type (maps/<GameType>/) is of that type
                    gameType = Enum.TryParse<GameType>(f.Directory.Name, out var t) ? t : default,
                };
                m.id = m.GetID();
                m.rate = ratings.TryGetValue(m.id, out var r) ? (float)r.Average() : 0;
                return (m, f.LastWriteTimeUtc);
            }).Where(a => ((int)gameType == -1 || a.m.gameType == gameType) && a.m.accessLevel >= accessLevel);
            return (order == OrderBy.Date ? maps.OrderByDescending(a => a.LastWriteTimeUtc)
                : maps.OrderByDescending(a => featured.Contains(a.m.id)).ThenByDescending(a => a.m.rate)).Select(a => a.m).ToArray();
        }

        public object RateMap(int mapId, int rate, bool b)
        {
            if (b) featured.Add(mapId);
            ratings.TryAdd(mapId, new List<int>());
            ratings[mapId].Add(rate);
            return ratings[mapId].Average();
        }

        public Bundle[] GetBundles(OrderBy order, int bundleVersion)
        {
            var a = bundles.Where(b => b.bundleVersion <= bundleVersion);
            return (order == OrderBy.Date ? a.Reverse() : a.OrderByDescending(b => b.rate)).ToArray();
        }

        public Bundle UploadBundle(Bundle bundle, object arg2, byte[] data)
        {
            // ids up to 100 are the game's default bundles (Loader.defaultBundles)
            bundle.id = bundles.Count + 101;
            Write("bundles/bundle/" + bundle.id, bundle.name, data);
            bundles.Add(bundle);
            return bundle;
        }

        public DownloadRes UploadBsp(byte[] data) => new DownloadRes { url = Write("uploads/bsp", Convert.ToHexString(SHA1.HashData(data)) + ".bsp", data) };

        public string UploadFile(string fileName, byte[] data) => Write("uploads/maps", fileName, data);
    }
}
