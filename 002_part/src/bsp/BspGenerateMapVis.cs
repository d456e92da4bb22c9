/*
 * Builds one GameObject per BSPModel face, placed at the average of its vertices. Each gets an
 * empty mesh and a material, both named after the face's texture. The first constructor registers
 * the instance as Singleton<BspGenerateMapVis>.i; the second also reads a WAD directory so that
 * missing textures can be warned about. GenerateMeshesFromNodes2 runs as a coroutine under the
 * model's BSP30Map and publishes the renderers at the end, while Generate builds all faces at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace bsp
{
    public class BspGenerateMapVis
    {
        BSPModel model;
        Transform parent;
        HashSet<string> wadTextures;

        public BspGenerateMapVis(BSPModel model)
        {
            this.model = model;
            Singleton<BspGenerateMapVis>.i = this;
        }

        public BspGenerateMapVis(Transform parent, BSPModel model, Settings settings, MemoryStream wad) : this(model)
        {
            this.parent = parent;
            var br = new BinaryReader(wad);
            br.ReadInt32();
            var n = br.ReadInt32();
            // The header holds a skipped int, the entry count and the directory offset. Each entry
            // skips 16 bytes and reads a 16-byte name, so entries are 32 bytes apart.
            wad.Position = br.ReadInt32();
            wadTextures = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < n; i++)
            {
                wad.Position += 16;
                wadTextures.Add(BSPModel.Name(br));
            }
        }

        public IEnumerator GenerateMeshesFromNodes2()
        {
            var level = bs._LevelEditor.level = new Transform[model.faces.Length];
            var renderers = new Renderer[level.Length];
            for (var i = 0; i < level.Length; i++)
            {
                renderers[i] = NewFace(i, model.map.transform);
                level[i] = renderers[i].transform;
                // Yields after every 100 faces (indices 99, 199 and so on); level and renderer are
                // only complete after the last face.
                if (i % 100 == 99) yield return null;
            }
            bs.room.Map.renderer = renderers;
        }

        public void Generate(bs_mesh mesh)
        {
            for (var i = 0; i < model.faces.Length; i++)
                NewFace(i, mesh ? mesh.transform : parent);
        }

        Renderer NewFace(int i, Transform root)
        {
            var tex = model.faceTextures[i];
            var go = new GameObject("face " + i);
            go.transform.SetParent(root, false);
            var v = model.faces[i];
            // Averages the vertices; Mathf.Max keeps an empty face at the origin instead of
            // dividing by zero.
            go.transform.localPosition = v.Aggregate(Vector3.zero, (a, b) => a + b) * (1f / Mathf.Max(1, v.Length));
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = tex };
            var r = go.AddComponent<Renderer>();
            r.sharedMaterial = new Material { name = tex };
            // Checked only when a WAD was read; names match ignoring case.
            if (wadTextures != null && !wadTextures.Contains(tex)) Debug.LogWarning(tex + " not found in wad");
            return r;
        }
    }
}
