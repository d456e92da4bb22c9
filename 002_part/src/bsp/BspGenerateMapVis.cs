using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace bsp
{
    public class BspGenerateMapVis
    {
        public BspGenerateMapVis(BSPModel model)
    {
        throw new NotImplementedException();
    }
        public BspGenerateMapVis(Transform parent, BSPModel model, Settings settings, MemoryStream wad)
    {
        throw new NotImplementedException();
    }
        public IEnumerator GenerateMeshesFromNodes2()
    {
        throw new NotImplementedException();
    }
        public void Generate(bs_mesh mesh)
    {
        throw new NotImplementedException();
    }
    }
}
