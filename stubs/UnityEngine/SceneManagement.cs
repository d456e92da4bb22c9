// Stand-in for the Unity engine: SceneManagement.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive = 1,
    }

    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
    {
        throw new NotImplementedException();
    }
        public string name => throw new NotImplementedException();
    }

    public class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene> sceneUnloaded;
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
    {
        throw new NotImplementedException();
    }
        public static Scene GetActiveScene()
    {
        throw new NotImplementedException();
    }
    }
}
