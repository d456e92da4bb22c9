/*
 * A base component that gives every subclass static shortcuts to scene objects, the local network
 * player and the current room, plus helpers for downloads, server calls, raycasts and coroutines.
 * Scene objects come either from Singleton slots or from a Find cache that searches again once its
 * object is destroyed. The room chain is room, then roomSettings, then mapStats. StartDownload
 * retries failed downloads; StartDownload2 adds a disk cache on top of it, and DrawIcon fills a
 * url-keyed texture table over later frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using WebApplication4;
using bsp;

public class bs : Base
{
    // A call to the web server: it runs on a later frame and hands back its result or its error.
    public class Proxy<T>
    {
        /// <summary>
        /// Every Call runs against this instance, so it must be set before a queued call runs.
        /// </summary>
        public static T server;
        public static void Call<TR>(Expression<Func<T, TR>> call, Action<TR> onSuccess = null, Action<Exception> onError = null, object arg4 = null)
        {
            // The expression is compiled at once; only its evaluation is deferred.
            var f = call.Compile();
            // The call is queued as a coroutine on the Loader, so a Loader must exist in the
            // scene.
            _Loader.StartCoroutine(AddMethod(() =>
            {
                TR r;
                try { r = f(server); }
                catch (Exception e)
                {
                    // Without onError only the message is logged, and onSuccess is not called.
                    if (onError == null) Debug.LogError(e.Message);
                    else onError(e);
                    return;
                }
                onSuccess?.Invoke(r);
            }));
        }
        /// <summary>
        /// The bool is dropped and the call forwarded unchanged.
        /// </summary>
        public static void Call2<TR>(Expression<Func<T, TR>> call, Action<TR> onSuccess, Action<Exception> onError, bool b) => Call(call, onSuccess, onError);
    }

    static class Found<T> where T : UnityEngine.Object
    {
        /// <summary>
        /// One cached object per type, held in a static generic class.
        /// </summary>
        public static T o;
    }
    // Finds the object of that type once and keeps it until it is destroyed.
    static T Find<T>() where T : UnityEngine.Object
    {
        // The cast uses Unity's null check, which also treats a destroyed object as missing and
        // triggers a new search.
        if (!(UnityEngine.Object)Found<T>.o)
        {
            var a = FindObjectsOfType(typeof(T));
            // The first object found is kept; when none exists the cache stays null and the next
            // call searches again.
            Found<T>.o = a.Length > 0 ? (T)a[0] : null;
        }
        return Found<T>.o;
    }
    public static RaycastHit h;
    public static bool CheckNoWalls(Vector3 pos)
    {
        // True when nothing on the level mask lies between the main camera and pos.
        return !RayCastLine(CameraMainTransform.position, pos);
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
    {
        return Physics.Raycast(origin, direction, out hit, distance, layerMask);
    }
    public static bool RayCastLine(Vector3 from, Vector3 to)
    {
        // Using the segment length as the distance counts only hits between from and to; for
        // example, (0,0,0) to (0,0,10) casts 10 units along +z.
        return Physics.Raycast(from, to - from, (to - from).magnitude, Layer.levelMask);
    }
    public static BSPModel bspModelFromBytes2(MemoryStream ms)
    {
        return new BSPModel(ms.ToArray());
    }
    public static float clampAngle(float angle)
    {
        // Wraps into the range -180 to 180; for example, 270 becomes -90.
        return Mathf.DeltaAngle(0, angle);
    }
    public static float Magnitude(Vector3 v)
    {
        return v.magnitude;
    }
    public static IEnumerator RunCoroutine(IEnumerator routine, Action<object> onStep)
    {
        // onStep sees each value before it is yielded onward.
        while (routine.MoveNext())
        {
            onStep(routine.Current);
            yield return routine.Current;
        }
    }
    public static IEnumerator StartDownload(string url, Action<WWW> onLoad, object arg3 = null, bool waitOnError = true, bool isCrypt = false)
    {
        if (isCrypt) throw new NotImplementedException();
        // Relative paths get mainSite in front; urls with a scheme or rooted paths are used as
        // they are.
        if (!url.Contains("://") && !Path.IsPathRooted(url)) url = mainSite + url;
        for (;;)
        {
            // Each attempt creates a new Web, which also updates Web.lastWeb and Web.downloadTime.
            var web = new Web(url);
            yield return web.w;
            if (string.IsNullOrEmpty(web.w.error))
            {
                onLoad(web.w);
                yield break;
            }
            Debug.LogError("download failed " + url + " " + web.w.error);
            if (!waitOnError) yield break;
            // Waits three seconds one frame at a time, then retries; with waitOnError set, retries
            // continue until one succeeds.
            for (var end = Time.time + 3; Time.time < end;) yield return null;
        }
    }
    public static int GetRandomInt()
    {
        // The upper bound of Range is exclusive, so results run from 1 to int.MaxValue - 1 and are
        // never zero.
        return UnityEngine.Random.Range(1, int.MaxValue);
    }
    public static Link StartDownload2(string url, Action<WWW> onLoad, bool isCached = false, bool waitOnError = true)
    {
        // The cache file name is the uppercase hex SHA1 of the url plus the url's extension,
        // inside a "cache" folder under the temp path.
        var cache = Path.Combine(Path.GetTempPath(), "cache", Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(url))) + Path.GetExtension(url));
        return new Link(null, () => isCached && File.Exists(cache)
            ? StartDownload("file://" + cache, onLoad, null, waitOnError)
            : StartDownload(url, w =>
            {
                if (isCached && string.IsNullOrEmpty(w.error))
                {
                    // The bytes are written before onLoad runs, so the next cached request for
                    // this url reads from disk.
                    Directory.CreateDirectory(Path.GetDirectoryName(cache));
                    File.WriteAllBytes(cache, w.bytes);
                }
                onLoad(w);
            }, null, waitOnError));
    }
    public static Many<object> Many(params object[] items)
    {
        return new Many<object>(items);
    }
    public static Quaternion LookRotation(Vector3 forward)
    {
        // A zero vector returns identity instead of passing it to LookRotation.
        return forward == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(forward);
    }
    public static string HashPassword(string password)
    {
        // Returns the MD5 of the UTF-8 bytes as 32 uppercase hex characters.
        return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(password)));
    }
    public static T InstanciateAndParent<T>(T prefab, Transform parent, bool worldPositionStays) where T : UnityEngine.Object
    {
        // The copy is placed at the parent's position and rotation, then parented; T must be a
        // Component for the cast to succeed.
        var t = Instantiate(prefab, parent.position, parent.rotation);
        (t as Component).transform.SetParent(parent, worldPositionStays);
        return t;
    }
    public static Task Proxy3<TR>(Expression<Func<IController, TR>> call, Action<TR> onSuccess)
    {
        // Turns the callback into a Task that completes after onSuccess runs, or faults with the
        // call's exception.
        var t = new TaskCompletionSource();
        Proxy<IController>.Call(call, r => { onSuccess(r); t.SetResult(); }, e => t.SetException(e));
        return t.Task;
    }
    /// <summary>
    /// Maps each url to its texture; the value stays null while the download is running.
    /// </summary>
    static Dictionary<string, Texture> icons = new Dictionary<string, Texture>();
    public static Texture DrawIcon(string url)
    {
        if (string.IsNullOrEmpty(url)) return null;
        if (!icons.TryGetValue(url, out var t))
        {
            // A null placeholder is stored first, so later calls for the same url return null
            // without starting another download; with waitOnError off, a failed url stays null.
            icons[url] = null;
            _Loader.StartCoroutine(StartDownload(url, w => icons[url] = w.texture, waitOnError: false));
        }
        return t;
    }
    // Each info point (the ambient, a cube-map/PVS probe) goes into the map config by name and position;
    // build() hands the config out in the log.
    public static void build()
    {
        print("map config: " + string.Join("; ", MapConfig.config.info));
    }
    public static void buildFijkInfo(Transform t)
    {
        MapConfig.config.info.Add(t.name + " " + t.position);
    }
    public static void Hide(GameObject go)
    {
        // Hides the object from the Hierarchy window only.
        go.hideFlags = HideFlags.HideInHierarchy;
    }
    public static void LoadScene(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
    public static void newGameObject(MeshFilter mf)
    {
        throw new NotImplementedException();
    }
    public static void PlayerLogged(PlayerStatsHost stats)
    {
        // The logged-in id and stats are copied into the local host before UpdateValues. Its first
        // call then fills statsHost from saved PlayerPrefs JSON, overwriting only the members
        // stored there; later calls save instead.
        _PlayerStats2.id = stats.id;
        _PlayerStats2.stats = stats.stats;
        _photonPlayer.UpdateValues();
        GuiClasses.CloseWindow();
    }
    public static void PlayOneShot(AudioClip clip, Vector3 pos)
    {
        AudioSource.PlayClipAtPoint(clip, pos);
    }
    public static void RateLabel(float rate)
    {
        // Shows half the given rate; for example, 8 shows "rate 4".
        GUILayout.Label("rate " + rate / 2);
    }
    public static void SetupWindow(int width, int height)
    {
        GuiClasses.win.SetupWindow(width, height);
    }
    public static void SetupWindow(string title, int width, int height)
    {
        SetupWindow(width, height);
        // The window is sized before the title label is drawn.
        GUILayout.Label(title);
    }
    public void InvokeRepeating(Action action, float interval)
    {
        IEnumerator Repeat()
        {
            // The first call comes at least one interval after the start, and the check runs every
            // frame. Advancing t by interval keeps the schedule from drifting, and at most one
            // call runs per frame. For example, with interval 1 and a start at time 10, calls come
            // on the first frames at or after 11, 12, and so on.
            for (var t = Time.time + interval; ;)
            {
                yield return null;
                if (Time.time >= t)
                {
                    t += interval;
                    action();
                }
            }
        }
        StartCoroutine(Repeat());
    }
    public void PlayOneShot(AudioClip clip)
    {
        audio.PlayOneShot(clip);
    }
    // Runs the routine step by step; an exception in it goes to onError (else to the log) and ends it.
    public void StartCoroutine2(IEnumerator routine, Action<Exception> onError = null)
    {
        IEnumerator Guard()
        {
            for (;;)
            {
                try
                {
                    // Only MoveNext is guarded; with no onError, the filter lets the exception
                    // pass on.
                    if (!routine.MoveNext()) break;
                }
                catch (Exception e) when (onError != null)
                {
                    onError(e);
                    break;
                }
                // The yield stays outside the try because C# does not allow yield return inside a
                // try that has a catch.
                yield return routine.Current;
            }
        }
        StartCoroutine(Guard());
    }
    /// <summary>
    /// Changes only the y of the position.
    /// </summary>
    public float posy { set { pos = pos.SetY(value); } }
    public Quaternion rot { get { return transform.rotation; } set { transform.rotation = value; } }
    public static Ambient _Ambient => Find<Ambient>();
    /// <summary>
    /// A bl_MiniMap is created on first use when the slot is empty.
    /// </summary>
    public static bl_MiniMap _bl_MiniMap => Singleton<bl_MiniMap>.i ??= new bl_MiniMap();
    public static bool admin => settings.accessLevel == AccessLevel.Dev;
    public static bool fxEnabled => userSettings.enableEffects;
    public static bool winActive => GuiClasses.win.active;
    public static BspGenerateMapVis _BspGenerateMapVis => Singleton<BspGenerateMapVis>.i;
    public static EventSystem _EventSystem => Find<EventSystem>();
    public static Game _Game => Singleton<Game>.i;
    public static GameConsole _GameConsole => Find<GameConsole>();
    public static GameRes gameRes => _Game.res;
    public static Hud _Hud => Singleton<Hud>.i;
    public static LevelEditor _LevelEditor => Find<LevelEditor>();
    public static List<ItemBase> itemsz => throw new NotImplementedException();
    public static Loader _Loader => Find<Loader>();
    public static LoaderSettingsPrefs userSettings => _Loader.loaderPrefs;
    public static MapStat mapStats => roomSettings.map;
    public static MiniMap _MiniMap { get; set; }
    /// <summary>
    /// Each read builds a new wrapper around the main camera.
    /// </summary>
    public static MyCamera _MyCamera => new MyCamera { camera = CameraMain };
    public static ObsCamera _ObsCamera => Singleton<ObsCamera>.i;
    public static PhotonPlayer _photonPlayer => PhotonNetwork.player;
    public static Player _ObsPlayer => _ObsCamera.pl;
    /// <summary>
    /// The Player assigned to the local PhotonPlayer, or null if none is assigned.
    /// </summary>
    public static Player _Player => PhotonNetwork.player.pl;
    public static PlayerStats _PlayerStats => _photonPlayer.stats;
    public static PlayerStatsHost _PlayerStats2 => _photonPlayer.statsHost;
    public static RoomInfo hostRoom { get; set; }
    public static RoomInfo previousRoom { get; set; }
    /// <summary>
    /// Uses the joined network room when there is one, otherwise the locally hosted room.
    /// </summary>
    public static RoomInfo room => PhotonNetwork.room ?? hostRoom;
    public static RoomSettings roomSettings => room.sets;
    public static string _playerName => _photonPlayer.playerName;
    public static string loginPassword { get; set; }
    public static StringBuilder sbuilder { get; set; } = new StringBuilder();
    public static StringBuilder sbuilder2 { get; set; } = new StringBuilder();
    /// <summary>
    /// Reads the raw mouse axes for this frame.
    /// </summary>
    public static Vector2 mouseDelta => new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
    public static Zone _Zone => Singleton<Zone>.i;
    public Transform tr => transform;
    public Vector3 eulerAngles { get { return transform.eulerAngles; } set { transform.eulerAngles = value; } }
    public Vector3 forward { get { return transform.forward; } set { transform.forward = value; } }
    public Vector3 pos { get { return transform.position; } set { transform.position = value; } }
}
