using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace bsp
{
    public static class MapConfig
    {
        public static VDFFile config;

        // The wads a map needs are named by its worldspawn "wad" key; read from the site's copy of the map under maps/.
        public static IEnumerable<string> LoadWads(string mapName)
        {
            var maps = new Uri(new Uri(Base.mainSite), "maps/").LocalPath;
            var path = Directory.Exists(maps) ? Directory.GetFiles(maps, mapName + ".bsp", SearchOption.AllDirectories).FirstOrDefault() : null;
            if (path == null) return new string[0];
            return (new BSPModel(File.ReadAllBytes(path)).Entities.ReadEntity()["wad"] ?? "")
                .Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(a => Path.GetFileNameWithoutExtension(a.Replace('\\', '/')));
        }

        // Cube maps and ray-sensed visibility are built from a PVS file, which only Android loads.
        public static void BuildCubeMapPVSraySense(Action<Transform> buildInfo)
        {
            if (BSPModel.AndroidPVSFile == null) return;
            throw new NotImplementedException();
        }

        // Faces with fewer than three vertices can't make a mesh: they are logged and collected under one object.
        public static void CreateErrorMesh(BSPModel model, string name, Action<string> logError, Action<GameObject> onCreate = null)
        {
            var go = new GameObject(name);
            for (var i = 0; i < model.faces.Length; i++)
                if (model.faces[i].Length < 3)
                {
                    logError(name + ": face " + i + " has " + model.faces[i].Length + " vertices");
                    new GameObject("face " + i).transform.SetParent(go.transform);
                }
            onCreate?.Invoke(go);
        }

        public static void InitMapConfig(VDFFile vdf)
        {
            config = vdf;
        }

        public static void UpdateScedule(bool b)
        {
            throw new NotImplementedException();
        }
    }
}
