/*
 * Parses a version 30 BSP map from bytes. The header's 15 offset and length pairs locate each
 * lump. The constructor reads the vertex, edge and surface-edge tables and resolves them into one
 * vertex polygon per face, along with the face's texture name. Submodel records become BSPSubModel
 * bounds and face ranges. The entity text is kept raw and parsed anew on each read of Entities,
 * while map creates the BSP30Map object once.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace bsp
{
    public class BSPModel
    {
        public static PVSFile AndroidPVSFile;
        public Vector3[][] faces;
        public string[] faceTextures;
        BSPSubModel[] models;
        string entities;
        BSP30Map m_map;

        public BSPModel(byte[] bytes)
        {
            var br = new BinaryReader(new MemoryStream(bytes));
            if (br.ReadInt32() != 30) throw new InvalidDataException("not a BSP version 30 map");
            var lumps = new int[30];
            for (var i = 0; i < 30; i++) lumps[i] = br.ReadInt32();
            // lumps holds an offset and then a length for each lump, so lump k starts at
            // lumps[2k]. Seek moves there and returns the record count: a 120-byte lump of 12-byte
            // vertices gives 10.
            int Seek(int lump, int size)
            {
                br.BaseStream.Position = lumps[lump * 2];
                return lumps[lump * 2 + 1] / size;
            }
            Vector3 V()
            {
                float x = br.ReadSingle(), y = br.ReadSingle(), z = br.ReadSingle();
                // Swaps the second and third components and scales the vector by 0.03.
                return new Vector3(x, z, y) * 0.03f;
            }
            entities = Encoding.ASCII.GetString(bytes, lumps[0], lumps[1]);
            var verts = new Vector3[Seek(3, 12)];
            for (var i = 0; i < verts.Length; i++) verts[i] = V();
            var edges = new int[Seek(12, 2)];
            for (var i = 0; i < edges.Length; i++) edges[i] = br.ReadUInt16();
            var surfedges = new int[Seek(13, 4)];
            for (var i = 0; i < surfedges.Length; i++) surfedges[i] = br.ReadInt32();
            // Seek(2, 1) returns the lump's byte length; when it is empty, no count is read and
            // there are no textures.
            var textures = new string[Seek(2, 1) > 0 ? br.ReadInt32() : 0];
            var offsets = Enumerable.Range(0, textures.Length).Select(a => br.ReadInt32()).ToArray();
            for (var i = 0; i < textures.Length; i++)
            {
                // Texture offsets are relative to the start of the texture lump, which is
                // lumps[4].
                br.BaseStream.Position = lumps[4] + offsets[i];
                textures[i] = Name(br);
            }
            // Of each 40-byte record, only the int at byte 32 is kept; it is an index into
            // textures.
            var texinfo = new int[Seek(6, 40)];
            for (var i = 0; i < texinfo.Length; i++)
            {
                br.BaseStream.Position += 32;
                texinfo[i] = br.ReadInt32();
                br.ReadInt32();
            }
            faces = new Vector3[Seek(7, 20)][];
            faceTextures = new string[faces.Length];
            for (var i = 0; i < faces.Length; i++)
            {
                // Each 20-byte face record holds a skipped int, the first surface edge, the edge
                // count, a texinfo index, and then 8 skipped bytes.
                br.ReadInt32();
                int first = br.ReadInt32(), n = br.ReadUInt16();
                faceTextures[i] = textures[texinfo[br.ReadUInt16()]];
                br.ReadInt64();
                // A surface edge s of 0 or more takes edges[2s], the start of edge s; a negative
                // one takes edges[-2s+1], the end of edge -s. So 5 gives edges[10] and -5 gives
                // edges[11].
                faces[i] = Enumerable.Range(first, n)
                    .Select(a => verts[surfedges[a] >= 0 ? edges[surfedges[a] * 2] : edges[-surfedges[a] * 2 + 1]]).ToArray();
            }
            models = new BSPSubModel[Seek(14, 64)];
            for (var i = 0; i < models.Length; i++)
            {
                Vector3 min = V(), max = V(), origin = V();
                // Three vectors take 36 bytes and 20 more are skipped, then two ints follow, which
                // keeps reads aligned to the 64-byte record.
                br.BaseStream.Position += 20;
                var bounds = new Bounds { center = (min + max) * 0.5f, size = max - min };
                models[i] = new BSPSubModel
                {
                    bounds = bounds, pos = bounds.center, vOrigin = origin,
                    indexOfFirstFace = br.ReadInt32(), numberOfFaces = br.ReadInt32()
                };
            }
        }

        /// <summary>
        /// Reads a fixed 16-byte field and keeps only the text before the first NUL.
        /// </summary>
        public static string Name(BinaryReader br) => Encoding.ASCII.GetString(br.ReadBytes(16)).Split('\0')[0];

        public EntityParser Entities => new EntityParser(entities);

        public BSP30Map map
        {
            get
            {
                // Unity's bool test on m_map also fails once the object is destroyed, so a new one
                // is made in that case.
                if (m_map) return m_map;
                m_map = new GameObject("bsp").AddComponent<BSP30Map>();
                m_map.modelsLump = models;
                m_map.entityLump = Entities;
                return m_map;
            }
        }
    }
}
