using System;
using System.Collections.Generic;
using UnityEngine;

namespace bsp
{
    public static class MapConfig
    {
        public static IEnumerable<string> LoadWads(string mapName)
    {
        throw new NotImplementedException();
    }
        public static void BuildCubeMapPVSraySense(Action<Transform> buildInfo)
    {
        throw new NotImplementedException();
    }
        public static void CreateErrorMesh(BSPModel model, string name, Action<string> logError, Action<GameObject> onCreate = null)
    {
        throw new NotImplementedException();
    }
        public static void InitMapConfig(VDFFile vdf)
    {
        throw new NotImplementedException();
    }
        public static void UpdateScedule(bool b)
    {
        throw new NotImplementedException();
    }
    }
}
