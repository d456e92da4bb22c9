// Stand-in for the Unity engine: AssetBundle.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
    {
        throw new NotImplementedException();
    }
        public string[] GetAllScenePaths()
    {
        throw new NotImplementedException();
    }
        public void Unload(bool unloadAllLoadedObjects)
    {
        throw new NotImplementedException();
    }
    }

    public class WWW
    {
        public byte[] bytes => throw new NotImplementedException();
        public string error => throw new NotImplementedException();
        public string text => throw new NotImplementedException();
    }
}
