/*
 * Boots and drives the client's lifecycle. It sets up networking in Awake, fetches the remote
 * config in Start, and can block outdated or unlisted builds or download and run an update
 * installer. Update checks every frame for debug keys and reconnects Photon while disconnected.
 * Map loading runs as one coroutine: StartLoadLevelMap collects every needed download into a
 * name-to-Link table, runs each in order, and on BSP maps LoadBsp builds meshes and ParseBsp turns
 * entities into level items. Log messages are counted and de-duplicated through OnLogCallBack and
 * shown by UpdateLog and the console window.
 */
using bsp;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using WebApplication4;
using Component = UnityEngine.Component;
using Random = UnityEngine.Random;
using Dict = System.Collections.Generic.Dictionary<object, object>;

public class Loader : bsNetwork {
    /// <summary>
    /// Created anew on each CheckForUpdate run. The same client first reads headers, then downloads
    /// the file.
    /// </summary>
    private WebClient client;

    /// <summary>
    /// Fraction 0..1 written by the download progress handler and turned into a percentage by the
    /// update popup.
    /// </summary>
    internal float downloadProgress;
    internal bool menuLoaded;

    internal VarParse2 m_varParse;
    internal bool ownSite;
    public Texture2D[] ratings;
    public Settings settingsPrefab;
        public LoaderSettingsPrefs loaderPrefs = new LoaderSettingsPrefs();
    public Input2 Input2;
    public GUIText logGuiText;
    /// <summary>
    /// Advanced by 0.5 per Connect2Check call, so the app-id index it produces changes only every
    /// second connection attempt.
    /// </summary>
    internal float appId = 0;
    /// <summary>
    /// Built-in bundle list, filtered by access level in DefaultBundles. Ids are expected to be
    /// unique, which OnInspectorGUI checks.
    /// </summary>
    [SerializeField] private List<Bundle> defaultBundles = new List<Bundle> {
        new Bundle {id = 1, name = "default", local = true}
    };
    public string LastError = "";
    /// <summary>
    /// One counter per UnityEngine.LogType value, indexed by the enum's integer (Error 0 through
    /// Exception 4).
    /// </summary>
    public static int[] printCount = new int[5];
    /// <summary>
    /// Log history kept by OnLogCallBack. A repeated message near the end of the list bumps a count
    /// instead of adding an entry.
    /// </summary>
    private List<Log> logList = new List<Log>(999);
    /// <summary>
    /// Archive fetched in the background by StartLoadLevelMap. LoadWad looks in it before
    /// downloading a wad; it stays null until that download finishes.
    /// </summary>
    private Zip zip;
    public Web uploadingMap;

    /// <summary>
    /// Content length of the last seen update file, kept in PlayerPrefs so a matching size on the
    /// next launch skips the download.
    /// </summary>
    public int curSize
    {
        get => PlayerPrefs.GetInt("update3", 0);
        set => PlayerPrefs.SetInt("update3", value);
    }

    /// <summary>
    /// Asks for the update file with a random query value so the response is fresh, then waits for
    /// the headers. If Content-Length equals the stored size, nothing is downloaded. On a first run
    /// with stored size 0 (outside debug), the size is only recorded. Otherwise the file is
    /// downloaded to the temp folder while a percentage popup shows. If it is larger than 1024000
    /// bytes, it is started elevated with /SILENT and the application quits.
    /// </summary>
    private IEnumerator CheckForUpdate()
    {
        client = new WebClient();
        var uri = new Uri(bs.settings.config.device.updateFile + "?r" + Random.value);
        client.OpenReadCompleted += Client_OpenReadCompleted;
        client.OpenReadAsync(uri);
        while (client.IsBusy) yield return null;
        // No headers means the header request failed, so the check ends without touching the
        // stored size.
        if (client.ResponseHeaders == null) yield break;
        var contentLength = Convert.ToInt32(client.ResponseHeaders["Content-Length"]);
        // Example: stored 0 on a fresh install and server size 5000000 means the size is saved,
        // and only a later different size triggers a download.
        if (curSize == contentLength || (curSize == 0 && !Base.isDebug))
        {
            Debug.Log("no new update available " + contentLength + " " + curSize);
            curSize = contentLength;
            yield break;
        }
        curSize = contentLength;
        // The new size is saved before downloading, so a download that fails is not retried on the
        // next launch unless the server size changes again.
        PlayerPrefs.Save();
        client.DownloadProgressChanged += ClientOnDownloadProgressChanged;
        var tempPath = Path.GetTempPath();
        var pathToFile = tempPath + "/update.exe";
        client.DownloadFileAsync(uri, pathToFile);
        for (; client.IsBusy;)
        {
            GuiClasses.ShowPopup("Downloading update " + Mathf.RoundToInt(downloadProgress* 100) + "%");
            yield return null;
        }
        // The size threshold keeps a truncated or error-page download from being executed.
        if (File.Exists(pathToFile) && new FileInfo(pathToFile).Length > 1024000) 
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = pathToFile;
            process.StartInfo.Verb = "runas";
            process.StartInfo.Arguments = "/SILENT";
            process.Start();
            Application.Quit();
        }
    }

    private void ClientOnDownloadProgressChanged(object Sender, DownloadProgressChangedEventArgs e)
    {
        // Example: 250 of 1000 bytes gives 0.25, shown as 25% by the popup loop.
        downloadProgress = (float) e.BytesReceived / (float) e.TotalBytesToReceive;
    }

    private void Client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
    {
        Debug.Log("update check " + e.Error);
        if (e.Cancelled || e.Error != null) return;
        // Only the headers are needed, so the opened response stream is closed right away.
        e.Result.Close();
    }

    /// <summary>
    /// Created lazily on first access and bound to loaderPrefs, so Awake's UpdateValues and the
    /// settings window share one instance.
    /// </summary>
    public VarParse2 varParse => m_varParse ?? (m_varParse = new VarParse2(loaderPrefs, "SettingsWindow"));

    private string url => Application.absoluteURL;

    /// <summary>
    /// Play-day counter stored under a key that includes the build version, so each new version
    /// starts again from 0.
    /// </summary>
    public int playCountVer
    {
        get => PlayerPrefs.GetInt("playCountVer" + bs.settings.version);
        set => PlayerPrefs.SetInt("playCountVer" + bs.settings.version, value);
    }

    /// <summary>
    /// A tick is 100 ns, so dividing by 864000000000 ticks per day gives whole days since
    /// DateTime's epoch in local time.
    /// </summary>
    public static int curDay => (int) (DateTime.Now.Ticks / 864000000000);

    public int lastDay
    {
        get => PlayerPrefs.GetInt("startDay");
        set => PlayerPrefs.SetInt("startDay", value);
    }

    /// <summary>
    /// Only one Loader survives. A second instance destroys its own GameObject before any setup.
    /// The survivor sets global settings and Photon options, hooks scene and log events, applies
    /// saved variables, and is kept across scene loads.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        if (FindObjectsOfType(typeof(Loader)).Length > 1) {
            DestroyImmediate(gameObject);
            return;
        }
        print("Loader Awake ");
        Base.settings = settingsPrefab;
        NetworkingPeer.UsePrefabCache = false;
        // Each session authenticates with a fresh random user id string.
        PhotonNetwork.AuthValues = new AuthenticationValues(Random.value.ToString());
        SceneManager.activeSceneChanged += 
            delegate {
                Debug.Log("activeSceneChanged ");
                Base.isPlaying = true;
        };
        SceneManager.sceneLoaded += 
            (sceneName, mode) => {
                Debug.Log("sceneLoaded " + sceneName + " mode " + mode);
            };
        SceneManager.sceneUnloaded +=
            scene => {
                Debug.Log("sceneUnloaded " + sceneName);
            };
        Application.logMessageReceived += OnLogCallBack;
        Base.isPlaying = true;
        varParse.UpdateValues();
        // Offline mode is only switched on here, never switched off.
        if (bs.settings.offline) PhotonNetwork.offlineMode = bs.settings.offline;
        bs._photonPlayer.UpdateValues();
        GLDebug.RegisterPreUpdate(PreUpdate);
        // Allocates 1024 arrays of 1024 bytes (1 MiB), drops them and forces a collection.
        if (bs.settings.preaAlocateHeap) {
            var ar = new byte[1024][];
            for (var i = 0; i < 1024; i++) ar[i] = new byte[1024];
            ar = null;
            GC.Collect();
        }
        DontDestroyOnLoad(this);
        if (bs.settings.enableMethodLog) Patcher.EnableMethodLog();
    }

    /// <summary>
    /// Registered as a pre-update hook so guiUp is emptied before each frame's GUI code fills it
    /// again.
    /// </summary>
    private void PreUpdate()
    {
        GuiClasses.guiUp.Clear();
    }

    /// <summary>
    /// Case-insensitive substring test of the page URL against trimmed entries. It is false when
    /// the list is null or the URL is empty, as outside a browser.
    /// </summary>
    private bool ContainsSite(string[] ar) {
        return ar != null && !string.IsNullOrEmpty(url) &&
               ar.Any(b => url.ToLower().Contains(b.ToLower().Trim()));
    }

    /// Update is called once per frame
    private void Update()
    {
        // The debug key toggles debug mode and also raises the access level to Dev for the rest of
        // the session. It does not lower it again.
        if (KeyDebugDown(KeyCode.D, "Enable debug")) {
            bs.settings.debug = !bs.settings.debug;
            bs.settings.accessLevel = AccessLevel.Dev;
            if (!isLogging) bs.settings.logTypes = LogTypes.Err;
        }

        if (Input2.GetKeyUp(KeyCode.F1)) bs._GameConsole.enabled = !bs._GameConsole.enabled;
        if (IsLogging(LogTypes.Err)) logGuiText.text = UpdateLog(isDebug);
        // While Photon is disconnected or only has a created peer, Connect2Check is retried
        // whenever TimeElapsed(1) allows.
        if (TimeElapsed(1))
            if (PhotonNetwork.connectionState == ConnectionState.Disconnected ||
                PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
                Connect2Check();
    }

    /// <summary>
    /// Waits for the remote config before anything else, because the site checks, block rules and
    /// update file URL all come from it.
    /// </summary>
    private IEnumerator Start()
    {
        yield return bs.StartDownload("dead cop.json", x => Serializer.FillObject(x.text, bs.settings.config));
        ownSite = ContainsSite(Base.config.ownSites) || !Base.webPlayer;
        // Operator precedence makes this (outdated build OR foreign site) AND more than 20 play
        // days on this version, OR a blocked site. Example: version below minVer with playCountVer
        // 21 is blocked, with 20 it still runs, and a blocked site is refused at once.
        if ((bs.settings.version < Base.config.device.minVer || !ownSite) &&
            playCountVer > 20 || ContainsSite(Base.config.blocksites)) ext.Block("Please update your game at:" + Base.config.gameSite);
        StartCoroutine(CheckForUpdate());
        // Play counts go up at most once per calendar day, when the stored day is older than
        // today.
        if (curDay - lastDay > 0) {
            PhotonNetwork.player.stats.playCount++;
            playCountVer++;
        }
        lastDay = curDay;
        if (string.IsNullOrEmpty(bs._PlayerStats.deviceId))
            bs._PlayerStats.deviceId = SystemInfo.deviceUniqueIdentifier;
        // An id of 0 means none was stored yet, so a random one is assigned and logged as an error
        // for visibility.
        if ((int) bs._PlayerStats2.id == 0) {
            Debug.LogError("New Id was generated");
            bs._PlayerStats2.id = GetRandomInt();
        }
        bs._PlayerStats.android = Android;
        bs._PlayerStats.version = bs.settings.version;
        bs._photonPlayer.UpdateValues();
        // A failed ping marks Web as offline. A success changes nothing.
        bs.Proxy<IController>.Call2<bool>(x => x.Ping(), null, er => Web.offline = true, false);
    }

    public DateTime time => DateTime.Now;

    public void Connect2Check()
    {
        string version = "halflife";
        // Cycles through the configured app ids. Example with 3 ids: successive calls use index
        // 0,0,1,1,2,2,0. Negative appId values are clamped to index 0.
        PhotonNetwork.PhotonServerSettings.AppID = Base.config.appIds[Mathf.Max((int)appId, 0) % bs.settings.config.appIds.Length];
        appId += 0.5f;
        if (bs.settings.localServer) {
            PhotonNetwork.networkingPeer.DisconnectTimeout = 300000;
            PhotonNetwork.BackgroundTimeout = 0;
            PhotonNetwork.ConnectToMaster("127.0.0.1",
                (PhotonNetwork.PhotonServerSettings.Protocol != ConnectionProtocol.Udp) ? 4530 : 5055,
                PhotonNetwork.PhotonServerSettings.AppID, version);
            return;
        }

            // With no region chosen in the prefs, Photon's own settings decide the region.
            if (loaderPrefs.server == CloudRegionCode.none) PhotonNetwork.ConnectUsingSettings(version);
            else PhotonNetwork.ConnectToRegion(loaderPrefs.server, version);
    }

    /// <summary>
    /// Pauses Photon message processing when no game object exists yet, presumably so incoming
    /// messages wait until it does. It records the joined room as the previous room and refreshes
    /// the room's variables.
    /// </summary>
    public void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom");
        if (bs._Game == null) PhotonNetwork.isMessageQueueRunning = false;
        bs.previousRoom = bs.room;
        bs.room.varParse.UpdateValues();
    }

    private void OnApplicationQuit()
    {
        isPlaying = false;
    }

    /// <summary>
    /// Opens a file picker. Only after a successful pick is the bundle loaded and the window
    /// closed.
    /// </summary>
    private void LoadBundleFromFile()
    {
        var dlg = new OpenFileDialog("*.unity3dBundle");
        if (dlg.Open()) {
            LoadBundleFromFile(dlg.file);
            GuiClasses.Back();
        }
    }

    /// <summary>
    /// Opens the bundle and rejects it when it holds no scenes. While a game is running, it also
    /// loads the first scene additively. It then uploads the raw file bytes with name, user and
    /// bundle version; on success the server's Bundle is added to the map's bundle list.
    /// </summary>
    public static void LoadBundleFromFile(string file) {
        AssetBundle bundle = null;
        try {
            var bundle2 = new Bundle();
            bundle = AssetBundle.LoadFromFile(file);
            // The exception type is only used to reach the catch below, which shows the message as
            // a popup. Other exception types are not caught here.
            if (bundle == null || bundle.GetAllScenePaths().Length == 0) throw new AccessViolationException("scenes not found ");
            if (bs._Game != null) LoadSceneAssetBundle(bundle.GetAllScenePaths().FirstOrDefault());
            bundle2.name = Path.GetFileName(file);
            bundle2.userName = bs._playerName;
            bundle2.bundleVersion = bs.settings.bundleVersion;
            bs.Proxy<IController>.Call<Bundle>(x => x.UploadBundle(bundle2, null, File.ReadAllBytes(file))
                , s => { bs.mapStats.assetBunddles.Add(s); }, null, null);
        } catch (AccessViolationException e) {
            GuiClasses.ShowPopup(e);
        } finally {
            // Unload(false) frees the bundle file but leaves objects already loaded from it, such
            // as the additive scene, in place.
            if (bundle != null) bundle.Unload(false);
        }
    }

    /// <summary>
    /// The lambda runs on every GUI pass. order and bundleListResponse are captured locals, so they
    /// persist across frames for this window.
    /// </summary>
    public void ShowSelectBundleWindow() {
        var order = OrderBy.Date;
        IEnumerable<Bundle> bundleListResponse = null;
        GuiClasses.ShowWindow(() =>
        {
            SetupWindow("Select Bundle", 850, 600);
            using (GuiClasses.BeginHorizontal()) {
                using (GuiClasses.Center()) {
                    // The toolbar is disabled for one second after the last web download.
                    GUI.enabled = Time.time - Web.downloadTime > 1;
                    // The non-short-circuit | makes the toolbar draw every frame. A changed order
                    // or an empty list resets to the default bundles and appends the server list
                    // when the reply arrives.
                    if (GuiClasses.ToolbarEnum(ref order)
                        | bundleListResponse == null) {
                        bundleListResponse = DefaultBundles.ToArray();
                        bs.Proxy<IController>.Call<Bundle[]>(x => x.GetBundles(order, bs.settings.bundleVersion)
                            , ret => bundleListResponse = bundleListResponse.Concat(ret), null, null);
                    }

                    GUI.enabled = true;
                }
            }

            using (GuiClasses.BeginHorizontal()) {
                var assetBunddles = bs.room.Map.assetBunddles;
                using (GuiClasses.BeginVertical(GUILayout.Width(200))) {
                    GuiClasses.Label("Loaded");
                    // Iterates backwards so removing the clicked bundle does not skip the next
                    // one.
                    for (var i = assetBunddles.Count - 1; i >= 0; i--) {
                        if (GuiClasses.ButtonLayout(assetBunddles[i].name, "buttonWrap", GUILayout.Width(150)))
                            assetBunddles.Remove(assetBunddles[i]);
                    }
                }
                using (GuiClasses.BeginVertical()) {
                    using (GuiClasses.BeginHorizontal()) {
                        var i = 0;
                        foreach (var bundle in bundleListResponse) {
                            using (GuiClasses.BeginVerticalStyle(GuiClasses.guistyles.box)) {
                                GUILayout.Label(bundle.userName);
                                GUILayout.Label(bundle.id.ToStringC());
                                RateLabel(bundle.rate * 2);
                                var mapBundle = assetBunddles.FirstOrDefault(a => a.id == bundle.id);
                                // A bundle already on the map is shown disabled, so it cannot be
                                // added twice.
                                using (GuiClasses.GuiEnabled(mapBundle == null)) {
                                    if (GuiClasses.ButtonLayout(new GUIContent(bundle.name, DrawIcon(bundle.iconUrl)),
                                        "SelectMapWindow.Button", GUILayout.Width(130))) {
                                        assetBunddles.Add(bundle);
                                    }
                                }
                            }
                            // Example: items 0,1,2 are drawn, then Split after index 2, 5, 8,
                            // giving rows of three.
                            if (i++ % 3 == 2) GuiClasses.Split();
                        }
                    }
                }

                GUILayout.FlexibleSpace();
            }

            GuiClasses.win.backButton = () => {
                if (GuiClasses.Button("Load Bundle from file")) {
                    LoadBundleFromFile();
                }
            };
        });
    }

    /// <summary>
    /// Keeps bundles whose access level value is at least the current one. Raising the current
    /// level therefore shows fewer defaults.
    /// </summary>
    public IEnumerable<Bundle> DefaultBundles => defaultBundles.Where(a => (int)a.accesLevel >= (int)bs.settings.accessLevel);

    public override void OnInspectorGUI() {
        if (defaultBundles.Select(a => a.id).Distinct().Count() != defaultBundles.Count)
            GuiClasses.LabelRed("dublicate id in assetbundles");
    }

    private void OnConnectionFail(DisconnectCause cause)
    {
        Debug.LogError("OnConnectionFail:" + cause);
    }


    /// <summary>
    /// Counts every message by type and remembers the last error or exception, except the
    /// multi-scene warning. In the web player it also forwards the message to the browser console.
    /// </summary>
    public void OnLogCallBack(string condition, string stacktrace, LogType type) {
        printCount[(int)type]++;
        if (type == LogType.Exception || type == LogType.Error)
            if (!condition.StartsWith(
                "Your current multi-scene setup "))
                LastError = condition;
        if (webPlayer) {
            var condition2 = "Unity:" + condition + (type == LogType.Exception ? "\r\n" + stacktrace : "");
            Application.ExternalCall("console." + (type == LogType.Exception ? "error" : type == LogType.Log ? "log" : "warn"), condition2);
        }
        // Only the last four entries are checked for a repeat. Example with 10 entries: indexes 9,
        // 8, 7 and 6. An older duplicate becomes a new entry.
        for (int x = logList.Count - 1; x >= 0 && x > logList.Count - 5; x--)
            if (logList[x].condition == condition) {
                logList[x].count++;
                return;
            }

        logList.Add(new Log {condition = condition, stacktrace = stacktrace, logType = type});
    }

    public void ShowSettingsWindow() {
        GuiClasses.ShowWindow(() =>
        {
            if (GuiClasses.Button("Go FullScreen")) Screen.SetResolution(Screen.currentResolution.width,
                Screen.currentResolution.height, FullScreenMode.FullScreenWindow);
            if (GuiClasses.Button("Show Log")) ShowConsoleLogWindow();
            if (GuiClasses.Button("Setup Keyboard")) GuiClasses.ShowWindow(Input2.SetupKeyboardWindow);
            varParse.DrawGui();
            if (GuiClasses.Button("Clear all settings and Log Out"))
            {
                PlayerPrefs.DeleteAll();
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// Builds the text once when the window opens, so later log messages do not appear until it is
    /// reopened.
    /// </summary>
    public void ShowConsoleLogWindow() {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(SystemInfo.operatingSystem);
        sb.AppendLine(SystemInfo.deviceType.ToString());
        sb.AppendLine(SystemInfo.deviceName);
        // Starting the scroll at float.MaxValue opens the view at the bottom, on the newest lines.
        var consoleScroll = new Vector2(0, float.MaxValue);
        foreach (var log in logList) {
            // count holds extra repeats, so the shown total is count + 1. Example: count 2 prints
            // "(3)".
            if (log.count > 0) sb.Append('(').Append(log.count + 1).Append(')');
            // Each message is put on one line and cut to its first 100 characters. Exceptions also
            // get the full stack trace.
            sb.Append(log.logType).Append(":").Append(log.condition.Replace("\r", " ").Replace("\n", " ")
                .Substring(0, Mathf.Min(log.condition.Length, 100)));
            if (log.logType == LogType.Exception) sb.Append(log.stacktrace).AppendLine();
            sb.AppendLine();

        }

        sb.AppendLine();
        sb.Append(UpdateLog(true));
        var console = sb.ToString();
        GuiClasses.ShowWindow(() =>
        {
            GuiClasses.win.SetupWindow(1000, 1000);
            GuiClasses.Label("Press ctrl+c to copy");
            consoleScroll = GUILayout.BeginScrollView(consoleScroll);
            GUILayout.TextField(console);
            GuiClasses.SelectAll(console.Length);
            GUILayout.EndScrollView();
        });
    }

    /// <summary>
    /// Builds the status line from version, site flag and per-type log counts, plus traffic,
    /// memory, connection and game details in debug mode. It returns the shared sbuilder text,
    /// after which sbuilder is replaced for the next call.
    /// </summary>
    private string UpdateLog(bool isDebug) {
        StringBuilder logScreen = new StringBuilder();
        logScreen.Append(Concat("version:" + bs.settings.version));
        if (!bs._Loader.ownSite) logScreen.Append(" !ownsite");

        for (var i = 0; i < printCount.Length; i++)
            if (printCount[i] > 0)
                if (i == 4 || isDebug) logScreen.Append(" ", (LogType)i, ":", printCount[i]);
        if (isDebug) {
            PhotonNetwork.networkingPeer.TrafficStatsEnabled = true;
            logScreen
                .Append(" out:", PhotonNetwork.networkingPeer?.TrafficStatsOutgoing?.TotalPacketBytes / 1024)
                .Append(" rpc:", rpcCount, "/", PhotonNetwork.networkingPeer?.TrafficStatsOutgoing?.ReliableCommandCount);
            // Allocated memory divided by 1024000, roughly in megabytes.
            logScreen.Append(" Mem:", Profiler.GetTotalAllocatedMemoryLong() / 1024000);
            logScreen.Append(" ", PhotonNetwork.connectionStateDetailed);
            logScreen.Append(" vars:", VarParse.varParses.Count);
            if (_Game) {
                logScreen.Append(' ', bs._Game.gameState);
                if (bs.room != null) logScreen.Append(" props", ((Dictionary<object,object>)bs.room.CustomProperties).Count);
                logScreen.Append(' ', bs._Game.gameState);
            }
            logScreen.Append(' ', LastError);
        }

        if (PhotonNetwork.offlineMode) logScreen.Append(" offlineMode");
        LogScreen(logScreen.ToString());
        sbuilder.Append(sbuilder2);
        var @string = sbuilder.ToString();
        sbuilder = new StringBuilder();
        return @string;
    }

    public void FixedUpdate() {
        // Resets the second shared builder on each physics step. UpdateLog appends whatever was
        // written to it since then.
        sbuilder2 = new StringBuilder();
    }

    public void OnUpdatedFriendList() {
        foreach (var info in PhotonNetwork.Friends)
            _PlayerStats.friends.FirstOrDefault(b => b.id.ToString() == info.UserId).frinendInfo = info;
    }

    public void LoadLevel(bool host) {
        var coroutine = StartLoadLevelMap(host);
        // On any exception from the map load, a popup shows the message; closing it loads scene
        // "1" and goes back.
        bs._Loader.StartCoroutine2(coroutine, error => {
            print("exception cached");
            GuiClasses.ShowPopup(error.Message, () => {
                LoadScene("1");
                GuiClasses.Back();
            });
        });
    }

    /// <summary>
    /// Starts the sounds archive download without waiting for it. It then gathers every download
    /// into dd, keyed by name: BSP maps through toBspdef, the room's asset bundles, and for a host
    /// the uploaded bs2 file. The links run in sequence, updating preload progress, and the map's
    /// load is finished at the end.
    /// </summary>
    public IEnumerator StartLoadLevelMap(bool host, params MapStat[] additionalMapstats) {
        StartCoroutine(bs.StartDownload(Base.mainSite + "android/sounds.zip", x => {
            zip = new Zip(x.bytes);
        },waitOnError:false));
        var dd = new Dictionary<string, Link>();
        // dd.Add throws ArgumentException on a duplicate key, so two stats or bundles resolving to
        // the same name would abort the load.
        foreach (var stat in additionalMapstats.Concat(bs.room.Map.stats)) {
            if (string.IsNullOrEmpty(stat.sceneUrl)) continue;
            if (stat.sceneUrl.EndsWith(".bsp")) toBspdef(stat);
        }

        foreach (var bundle1 in bs.room.Map.assetBunddles)
            dd.Add(bundle1.name, new Link(null, () => bs.StartDownload(
                Base.config.device.fileSite + "/bundles/bundle/" + bundle1.id + "/" + bundle1.name,
                www => bundle1.bytes = www.bytes, null, false, bundle1.isCrypt)));
        if (host) {
            // The upload format prefixes the file with its length as 4 bytes in machine byte
            // order. Example: a 1000-byte file becomes 1004 bytes, with the first 4 encoding 1000.
            var bytes = File.ReadAllBytes(xLauncher.bs2);
            var o = new byte[bytes.Length + 4];
            var valueBytes = BitConverter.GetBytes(bytes.Length);
            Array.Copy(valueBytes, o, 4);
            Array.Copy(bytes, 0, o, 4, bytes.Length);
            DownloadRes data = null;
            yield return StartCoroutine(bs.Proxy3(x => x.UploadBsp(o), dr => data = dr)
                .AsCoroutine3());
            dd.Add(new FileInfo(xLauncher.bs2 + "2").Name, new Link(data));
        }

        // Local function, so it can add to dd. A stat without a uid is only logged and skipped.
        void toBspdef(MapStat stat) {
            var id = "";
            if (string.IsNullOrEmpty(stat.uid)) {
                id = "local " + stat.mapName;
                AddLastError("bspId is null in " + stat.sceneUrl);
                return;
            }
            // The key is the last path segment; for .bsp URLs ".mp3" is appended, so "maps/a.bsp"
            // becomes "a.bsp.mp3".
            var fileName = stat.sceneUrl.Split('\\', '/').LastElement() + (stat.sceneUrl.EndsWith(".bsp") ? ".mp3" : "");
            // Skips the map already loaded into a running game.
            if (id.Or(fileName) == bs.room.Map.currentMapLink && bs._Game) return;

            // On a server, local scenes are loaded from their paths, and the BSP may be saved to
            // disk. A local server stops here without the client-side BSP load.
            if (bs.settings.isServer) {
                var isLocalUrl = !stat.sceneUrl.StartsWithC("http");
                if (isLocalUrl) foreach (var scene in bsp.Macros.GetAllScenePaths(File.ReadAllBytes(stat.sceneUrl)))
                        dd.Add(scene, new Link(null, () => LoadSceneAssetBundle(scene)));

                if (bs.settings.serverDownloadBsp)
                    dd.Add(stat.sceneUrl,
                        bs.StartDownload2(stat.sceneUrl, x => File.WriteAllBytes(fileName, x.bytes)
                            , isCached: isLocalUrl));
                if (bs.settings.localServer) return;
            }

            dd.Add(id.Or(fileName), new Link(null, () =>
                bs.StartDownload2(stat.sceneUrl, x => StartCoroutine(LoadBsp(new MemoryStream(x.bytes)))
                    , isCached: true, waitOnError: false)));
            // Wads go through GetOrAdd, so a wad listed more than once is downloaded only once.
            if (stat.sceneUrl.EndsWithC(".bsp")) {
                foreach (var wad in MapConfig.LoadWads(stat.mapName)) {
                    var fileName2 = wad + ".wad";
                    print("fileName2 " + fileName2);
                    dd.GetOrAdd(fileName2,
                        new Link(null,
                            () => bs.StartDownload(Base.mainSite + "wad/" + fileName2, x => { }, null, false)));
                }
            }
        }

        // OrderBy is stable and false sorts before true, so links with a dispatch set run first
        // and the rest keep their insertion order.
        var links = dd.OrderBy(a => a.Value.dispatch == null).ToList();
        float progress = 0;
        for (var i = 0; i < links.Count; i++) {
            var link = links[i];
            // Example with 4 links: progress becomes 0, 0.25, 0.5, 0.75. The zero value is not
            // written, and FinishLoad follows the last link.
            yield return StartCoroutine(bs.RunCoroutine(link.Value.download(), a => progress = (float) i / links.Count));
            if (progress > 0) bs.room.Map.preLoadProgress = progress;
        }

        bs.room.Map.FinishLoad();
    }

    private static AsyncOperation LoadSceneAssetBundle(string scenePath) {
        // Loads the scene by its file name without extension, additively, so the current scenes
        // remain.
        return SceneManager.LoadSceneAsync(Path.GetFileNameWithoutExtension(scenePath), LoadSceneMode.Additive);
    }

    /// <summary>
    /// Every camera in the scene loses its AudioListener. The first camera found takes the observer
    /// camera's place under the same parent, with zero local offset and its culling mask. All later
    /// cameras, or all of them when useDefaultCamera is set, are destroyed.
    /// </summary>
    private static void CreateCamera(Scene scene) {
        var found = false;
        var array = scene.GetRootGameObjects().SelectMany(a => a.GetComponentsInChildren<Camera>()).ToArray();
        foreach (var camera2 in array) {
            Destroy(camera2.GetComponent<AudioListener>());
            if (found || bs.roomSettings.useDefaultCamera) {
                Destroy(camera2.gameObject);
                continue;
            }
            found = true;
            camera2.cullingMask = bs._ObsCamera.camera.cullingMask;
            camera2.transform.SetParent(bs._ObsCamera.camera.transform.parent, true);
            DestroyImmediate(bs._ObsCamera.camera.gameObject);
            camera2.transform.localPosition = Vector3.zero;
            camera2.transform.localRotation = Quaternion.identity;
            bs._ObsCamera.camera = camera2;
            camera2.Component<ForwardEvents>();
        }
    }

    public void InitRoom() {
        // The host room gets a name built from the player's name followed by "'s room", and is
        // marked as owned. Its settings are filled from the build and player stats, then written
        // to prefs.
        bs.hostRoom = new RoomInfo(bs._photonPlayer.playerName + "'s room");
        bs.hostRoom.IsMine = true;

        bs.hostRoom.sets.mpVersion = bs.settings.mpVersion;
        bs.hostRoom.sets.version = bs.settings.version;
        bs.hostRoom.sets.country = (string)PhotonNetwork.player.statsHost.country;
        bs.hostRoom.varParse.UpdateValues(syncPrefs: true);
    }

    public void HostGameRoom() {
        print(">>>>>>>>>HostRoom");
        bs.room.varParse.UpdateValues();
        var ro = new RoomOptions();
        // Lobby-visible keys are every current custom property key plus "_settingsChanged". Union
        // removes a duplicate if that key already exists.
        ro.CustomRoomPropertiesForLobby = bs.room.CustomProperties.Keys.Select(a => a.ToString()).ToArray().Union(new[] {"_settingsChanged"}).ToArray();
        ro.MaxPlayers = (byte) bs.roomSettings.maxPlayers;
        ro.CustomRoomProperties = bs.room.CustomProperties;
        // Before the menu has loaded, everyone joins or creates the fixed room "room". Afterwards
        // a room is created under the room's name.
        if (!menuLoaded) PhotonNetwork.JoinOrCreateRoom("room", ro, TypedLobby.Default);
        else {
            var roomName = bs.room.Name;
            // A name already in the room list gets one random digit from 0 to 8 appended. Example:
            // "X's room" taken becomes "X's room7". A repeat clash is possible.
            PhotonNetwork.CreateRoom(
                roomName +
                (PhotonNetwork.GetRoomList().Any(a => a.Name == bs.room.Name)
                    ? Random.Range(0, 9) + ""
                    : ""), ro, TypedLobby.Default);
        }

    }

    public void LoadMapFromFile() {
        var dlg = new OpenFileDialog("*.bsp, *.unity3d, *.unity3dweb");
        if (dlg.Open()) {
            var map = new MapStat {sceneUrl = "file://" + dlg.file};
            bs.Proxy<IController>.Call<string>(x => x.UploadFile(Path.GetFileName(dlg.file), File.ReadAllBytes(dlg.file))
                , s => { bs.roomSettings.map.sceneUrl = bs.roomSettings.map.uid = s; Debug.Log("Map url to " + s); }, null, null);
            // Keeps the Web request current right after the upload call starts.
            uploadingMap = Web.lastWeb;
            map.mapName = Path.GetFileNameWithoutExtension(dlg.file);
            map.type = MapType.Guest;
            map.gameType = bs.roomSettings.gameType;
            map.id = map.GetID();
            bs.roomSettings.map = map;
            bs.roomSettings.privateRoom = true;
        }
    }

    private static string sceneName => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Parses the BSP bytes and shows the loading screen. It then builds the level meshes and the
    /// cube-map and PVS data, and creates items from the BSP entities. The NoDetail option takes a
    /// short path that strips the camera, ambient object and networked objects and builds only a
    /// reduced map.
    /// </summary>
    private IEnumerator LoadBsp(MemoryStream ms) {
        Action<string> logError = AddLastError;
        // Entity loading is requested everywhere except Android.
        if (!Android) bs.room.Map.needToLoadEntity = true;
        if (bs.roomSettings.mapOptions.HasFlag(MapOption.NoDetail)) {
            Base.Destroy(bs._MyCamera.camera,0);
            Base.Destroy(bs._Ambient.gameObject);
            PhotonNetwork.DestroyAll();
            MapConfig.InitMapConfig(new VDFFile());
            var m2 = bspModelFromBytes2(ms);
            MapConfig.CreateErrorMesh(m2, "removed", logError, t => t.SendMessage("Remove"));
            StartCoroutine(bs.room.Map.LoadingScreen());
            buildFijkInfo(bs._Ambient.transform);
            MapConfig.BuildCubeMapPVSraySense(buildFijkInfo);
            build();
            yield break;
        }

        bsp.BSPModel bspModel = bspModelFromBytes2(ms);
        yield return StartCoroutine(bs.room.Map.LoadingScreen());
        MapConfig.CreateErrorMesh(bspModel, sceneName, logError);
        // On Android a precomputed PVS file from streaming assets is used. A load failure is only
        // logged and the map still builds.
        if (Android) {
            PVSFile pvsFile = new PVSFile();
            try {
                pvsFile = pvsFile.Load(Application.streamingAssetsPath, sceneName + ".pvs") as PVSFile;
                bsp.BSPModel.AndroidPVSFile = pvsFile;
            } catch (Exception err) {
                Debug.LogException(err);
            }
        }

        BspGenerateMapVis bspGenerator = new BspGenerateMapVis(bspModel);
        var dispose = Base.dispProfiler("generate2");
        yield return StartCoroutine(bspGenerator.GenerateMeshesFromNodes2());
        // On Android the profiler scope stays open until the end of the method and is disposed
        // once there.
        if (!Android) dispose.Dispose();

        if (logConfig) Debug.Log("resources:" + bs.room.Map.renderer
            .Select(a => a.GetType().ReflectedName()).Distinct().Join(",")
            + " types:" + bs.room.Map.renderer
                .SelectMany(a => a.GetComponents(typeof(Component)))
                .Select(a => a.GetType().ReflectedName()).Distinct().Join(",")
            + " gameObjects:" + bs.room.Map.renderer.Length);

        MapConfig.BuildCubeMapPVSraySense(buildFijkInfo);

        ParseBsp(bspModel.map);
        // Offline Android also swaps the player object for a spawn, adds a game object per map
        // renderer, builds the nav mesh under the first renderer's parent and collects every Wall
        // that has colliders.
        if (Android && xLauncher.inst.isOffline)
        {
            DestroyImmediate(PhotonNetwork.player.GameObject);
            PhotonView.G<Spawn>().Create();

            for (int i = 0; i < bs.room.Map.renderer.Length; i++) {
                newGameObject(bs.room.Map.renderer[i].GetComponent<MeshFilter>());
            }

            NavMeshBuilder.BuildNavMesh(bs.room.Map.renderer.Select(a => a.transform).First().transform.parent);
            MapConfig.UpdateScedule(true);
            for (int i = 0; i < bs.room.Map.renderer.Length; i++) {
                var tr = bs.room.Map.renderer[i].transform;
                itemsz.AddRange(tr.GetComponents<Wall>().Where(a => !a.noColliders));
            }
        }
        dispose.Dispose();
    }

    /// <summary>
    /// Prefers the copy in the sounds archive when it has arrived. Otherwise it downloads the file
    /// and throws on a download error. The callback always receives the file as a MemoryStream.
    /// </summary>
    private IEnumerator LoadWad(string fileName, Action<MemoryStream> Action1) {
        if (zip != null && zip.FileNames.Contains(fileName)) {
            Action1(zip.Extract(fileName));
            yield break;
        }
        var www = new Web(Base.mainSite + "wad/" + fileName);
        yield return www;
        if (!string.IsNullOrEmpty(www.w.error)) throw new Exception(www.w.error);
        Action1(new MemoryStream(www.w.bytes));
    }

    /// <summary>
    /// Reads entities until ReadEntity returns null. Each becomes one level item, picked by
    /// classname and filled from the entity's properties. Items get consecutive view ids from 600,
    /// owner 0, and are registered as manually allocated with Photon.
    /// </summary>
    private void ParseBsp(BSP30Map bsp30Map) {
        int viewId = 600;
        var entityParser = bsp30Map.entityLump;

        for (;;) {
            var entity = entityParser.ReadEntity();
            if (entity == null) break;
            var classname = entity["classname"];
            // Entity origins are scaled by 0.03 into scene units. Example: an origin of (100, 0,
            // 200) becomes (3, 0, 6).
            var pos = entity.PropertyVector3("origin") * 0.03f;
            // A map parameter of buying 3 sets the shop's buy time to -1.
            if (classname == "info_map_parameters" && entity.PropertyInteger("buying", 0) == 3)
                bs._Game.weaponShop.timeToBuy = -1;

            var isTrigger = classname == "trigger_teleport";
            var buyZone = classname == "func_buyzone";
            var bombPlace = classname == "func_bomb_target";
            var isRotate = classname == "func_door_rotating";
            var isMove = classname == "func_door";
            // Unlisted classnames fall through to the wall prefab. Teleports, teleport
            // destinations, doors and buttons all share the door prefab.
            ItemBase prefab = classname == "info_player_start" ? bs._LevelEditor.spawnCtPrefab :
                classname == "info_player_deathmatch" ? bs._LevelEditor.spawnTPrefab :
                classname == "func_ladder" ? bs._LevelEditor.ladderPrefab :
                classname == "light_environment" ? bs._LevelEditor.sunLightPrefab :
                classname == "light" ? bs._LevelEditor.lightPrefab :
                buyZone ? bs._LevelEditor.buyZonePrefab :
                bombPlace ? bs._LevelEditor.bombPlacePrefab :
                isTrigger || classname == "info_teleport_destination" || isRotate || isMove || classname == "func_button"
                    ? bs._LevelEditor.doorPrefab
                    : classname == "func_breakable"
                        ? bs._LevelEditor.glassPrefab
                        : bs._LevelEditor.wallPrefab;

            var item = prefab.Create(Vector3.zero, Quaternion.identity, true, true, true);
            foreach (var values in entity)
                item.vdfInfo.Add(values.Key + ":" + values.Value);
            if (classname == "game_text")
                bs.mapStats.description += entity["message"] + "\n";
            var itemModel = entity.PropertyInteger("model", 0);
            var rendermode = entity.PropertyInteger("rendermode", 0);

            // Model 0 means the entity has no brush model. Otherwise the item takes the model's
            // position and bounds, plus every face in its range that has a level transform.
            if (itemModel != 0) {
                var bspModel = item.bspModel = bsp30Map.modelsLump[itemModel];
                item.materialId = rendermode;
                item.alpha = (byte) entity.PropertyInteger("renderamt", 0);

                item.pos = bspModel.pos;
                item.boundsTr.position = bspModel.bounds.center;
                item.boundsTr.localScale = bspModel.bounds.size;

                for (var i = bspModel.indexOfFirstFace;
                    i < bspModel.indexOfFirstFace + bspModel.numberOfFaces;
                    i++)
                    if (bs._LevelEditor.level[i])
                        item.sceneMeshes.Add(new KeyValuePair<int, Transform>(i, bs._LevelEditor.level[i]));

                if (bspModel.vOrigin != Vector3.zero)
                    Debug.LogError(bspModel.vOrigin + " is not nul", item);
            } 
            item.name = classname;
            if (item is Ladder) item.boundsTr.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            if (item is Spawn) (item as Spawn).pos -= Vector3.up;
            // A func_illusionary with rendermode 5 loses its colliders. All walls become static
            // children of the map transform.
            if (item is Wall) {
                (item as Wall).noColliders = (classname == "func_illusionary") && rendermode == 5;
                item.isStatic = true;
                item.parent = bsp30Map.transform;
            }

            item.levelEditorCreated = true;
            item.viewId = viewId++;
            item.photonView.ownerId = 0;
            PhotonNetwork.manuallyAllocatedViewIds.Add(item.viewId);
            if (item is Glass) {
                var glass = item as Glass;
                glass.lifeDef = entity.PropertyInteger("health");
            }
            var eulerAngles = entity.PropertyAngles("angles");
            // The single "angle" value is added to the yaw of "angles".
            eulerAngles.y += entity.PropertyInteger("angle");
            if (item is LightLamp) {
                item.light.color = entity.PropertyColor("_light");
            } else if (item is LightSun) {
                var pitch = entity.PropertyInteger("pitch");
                // A nonzero sun pitch replaces the x angle with 180 + pitch. Example: pitch -45
                // gives 135.
                if (pitch != 0) eulerAngles.x = 180 + pitch;
                print(eulerAngles);
                item.rot = Quaternion.Euler(eulerAngles);
            } else if (item is Door) {
                var door = item as Door;
                door.targetName = entity["targetname"] ?? "";
                door.target = entity["target"] ?? "";
                door.teleport = isTrigger;
                if (isMove) {
                    // Travel is the rotated bounds size along x minus the lip. Lerp with t = 1
                    // returns 0.0254, so a lip of 4 subtracts 0.1016.
                    var dist = Mathf.Abs((Quaternion.Euler(eulerAngles) * item.bspModel.bounds.size).x);
                    dist -= entity.PropertyInteger("lip") * Mathf.Lerp(0.005f, 0.0254f, 1f);
                    door.move = Quaternion.Euler(eulerAngles) * Vector3.right * dist;
                } else if (isRotate) {
                    door.rotate = new Vector3(0, entity.PropertyInteger("distance"), 0);
                }
            } else
                item.tr.eulerAngles += eulerAngles;
            item.Load();
            // The entity origin is added after Load, on top of the position Load leaves.
            item.pos += pos;
            Hide(item.gameObject);
        }
    }
}
