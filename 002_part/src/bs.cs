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
    public class Proxy<T>
    {
        public static void Call<TR>(Expression<Func<T, TR>> call, Action<TR> onSuccess = null, Action<Exception> onError = null, object arg4 = null)
    {
        throw new NotImplementedException();
    }
        public static void Call2<TR>(Expression<Func<T, TR>> call, Action<TR> onSuccess, Action<Exception> onError, bool b)
    {
        throw new NotImplementedException();
    }
    }

    public static RaycastHit h;
    public static bool CheckNoWalls(Vector3 pos)
    {
        throw new NotImplementedException();
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
    {
        throw new NotImplementedException();
    }
    public static bool RayCastLine(Vector3 from, Vector3 to)
    {
        throw new NotImplementedException();
    }
    public static BSPModel bspModelFromBytes2(MemoryStream ms)
    {
        return new BSPModel(ms.ToArray());
    }
    public static float clampAngle(float angle)
    {
        throw new NotImplementedException();
    }
    public static float Magnitude(Vector3 v)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator RunCoroutine(IEnumerator routine, Action<object> onStep)
    {
        while (routine.MoveNext())
        {
            onStep(routine.Current);
            yield return routine.Current;
        }
    }
    public static IEnumerator StartDownload(string url, Action<WWW> onLoad, object arg3 = null, bool waitOnError = true, bool isCrypt = false)
    {
        throw new NotImplementedException();
    }
    public static int GetRandomInt()
    {
        throw new NotImplementedException();
    }
    public static Link StartDownload2(string url, Action<WWW> onLoad, bool isCached = false, bool waitOnError = true)
    {
        var cache = Path.Combine(Path.GetTempPath(), "cache", Path.GetFileName(url));
        return new Link(null, () => isCached && File.Exists(cache)
            ? StartDownload("file://" + cache, onLoad, null, waitOnError)
            : StartDownload(url, w =>
            {
                if (isCached && string.IsNullOrEmpty(w.error))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(cache));
                    File.WriteAllBytes(cache, w.bytes);
                }
                onLoad(w);
            }, null, waitOnError));
    }
    public static Many<object> Many(params object[] items)
    {
        throw new NotImplementedException();
    }
    public static Quaternion LookRotation(Vector3 forward)
    {
        throw new NotImplementedException();
    }
    public static string HashPassword(string password)
    {
        throw new NotImplementedException();
    }
    public static T InstanciateAndParent<T>(T prefab, Transform parent, bool b)
    {
        throw new NotImplementedException();
    }
    public static Task Proxy3<TR>(Expression<Func<IController, TR>> call, Action<TR> onSuccess)
    {
        throw new NotImplementedException();
    }
    public static Texture DrawIcon(string url)
    {
        throw new NotImplementedException();
    }
    public static void build()
    {
        throw new NotImplementedException();
    }
    public static void buildFijkInfo(Transform t)
    {
        throw new NotImplementedException();
    }
    public static void Hide(GameObject go)
    {
        go.hideFlags = HideFlags.HideInHierarchy;
    }
    public static void LoadScene(string sceneName)
    {
        throw new NotImplementedException();
    }
    public static void newGameObject(MeshFilter mf)
    {
        throw new NotImplementedException();
    }
    public static void PlayerLogged(PlayerStatsHost stats)
    {
        throw new NotImplementedException();
    }
    public static void PlayOneShot(AudioClip clip, Vector3 pos)
    {
        throw new NotImplementedException();
    }
    public static void RateLabel(float rate)
    {
        throw new NotImplementedException();
    }
    public static void SetupWindow(int width, int height)
    {
        throw new NotImplementedException();
    }
    public static void SetupWindow(string title, int width, int height)
    {
        throw new NotImplementedException();
    }
    public void InvokeRepeating(Action action, float interval)
    {
        throw new NotImplementedException();
    }
    public void PlayOneShot(AudioClip clip)
    {
        throw new NotImplementedException();
    }
    public void StartCoroutine2(IEnumerator routine, Action<Exception> onError = null)
    {
        throw new NotImplementedException();
    }
    public float posy { set { throw new NotImplementedException(); } }
    public Quaternion rot { get; set; }
    public static Ambient _Ambient => throw new NotImplementedException();
    public static bl_MiniMap _bl_MiniMap => throw new NotImplementedException();
    public static bool admin => throw new NotImplementedException();
    public static bool fxEnabled => throw new NotImplementedException();
    public static bool winActive => throw new NotImplementedException();
    public static BspGenerateMapVis _BspGenerateMapVis => throw new NotImplementedException();
    public static EventSystem _EventSystem => throw new NotImplementedException();
    public static Game _Game => throw new NotImplementedException();
    public static GameConsole _GameConsole => throw new NotImplementedException();
    public static GameRes gameRes => throw new NotImplementedException();
    public static Hud _Hud => throw new NotImplementedException();
    static LevelEditor m_LevelEditor;
    public static LevelEditor _LevelEditor => m_LevelEditor ? m_LevelEditor : m_LevelEditor = System.Linq.Enumerable.FirstOrDefault(FindObjectsOfType(typeof(LevelEditor))) as LevelEditor;
    public static List<ItemBase> itemsz => throw new NotImplementedException();
    public static Loader _Loader => throw new NotImplementedException();
    public static LoaderSettingsPrefs userSettings => _Loader.loaderPrefs;
    public static MapStat mapStats => throw new NotImplementedException();
    public static MiniMap _MiniMap { get; set; }
    public static MyCamera _MyCamera => throw new NotImplementedException();
    public static ObsCamera _ObsCamera => throw new NotImplementedException();
    public static PhotonPlayer _photonPlayer => throw new NotImplementedException();
    public static Player _ObsPlayer => throw new NotImplementedException();
    public static Player _Player => throw new NotImplementedException();
    public static PlayerStats _PlayerStats => throw new NotImplementedException();
    public static PlayerStatsHost _PlayerStats2 => throw new NotImplementedException();
    public static RoomInfo hostRoom { get; set; }
    public static RoomInfo previousRoom { get; set; }
    public static RoomInfo room => throw new NotImplementedException();
    public static RoomSettings roomSettings => throw new NotImplementedException();
    public static string _playerName => throw new NotImplementedException();
    public static string loginPassword { get; set; }
    public static StringBuilder sbuilder { get; set; }
    public static StringBuilder sbuilder2 { get; set; }
    public static Vector2 mouseDelta => throw new NotImplementedException();
    public static Zone _Zone => throw new NotImplementedException();
    public Transform tr => throw new NotImplementedException();
    public Vector3 eulerAngles { get; set; }
    public Vector3 forward { get; set; }
    public Vector3 pos { get; set; }
}
