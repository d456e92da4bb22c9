// Stand-in for the Unity engine: SceneManagement.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single = 0,
    Additive = 1,
}

public struct Scene
{
    internal string n;
    public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.tr.up is null && !g.keep).ToArray();
    public string name => n;
}

public class SceneManager
{
    internal static string active = "";
    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
    public static event UnityAction<Scene, Scene> activeSceneChanged;
    public static event UnityAction<Scene> sceneUnloaded;
    public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
    /// <summary>
    /// Loads within this call and returns a bare AsyncOperation, while Unity's async load finishes
    /// on a later frame.
    /// </summary>
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
    {
        var old = GetActiveScene();
        var s = new Scene { n = sceneName };
        if (mode == LoadSceneMode.Single)
        {
            foreach (var g in old.GetRootGameObjects()) Object.DestroyImmediate(g);
            sceneUnloaded?.Invoke(old);
            active = sceneName;
        }
        if (Engine.scenes.TryGetValue(sceneName, out var build)) build();
        sceneLoaded?.Invoke(s, mode);
        if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, s);
        return new AsyncOperation();
    }
    public static Scene GetActiveScene() => new() { n = active };
}
