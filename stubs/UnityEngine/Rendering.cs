// Stand-in for the Unity engine: Rendering.
using System;

namespace UnityEngine;

public class Camera : Behaviour
{
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        // half the view's height at that depth: orthographicSize, or Unity's default 60 degree field of view
        float h = orthographic ? orthographicSize : MathF.Tan(30 / Mathf.Rad2Deg) * position.z, sw = Screen.width, sh = Screen.height;
        return transform.position + transform.rotation * new Vector3((position.x / sw * 2 - 1) * h * sw / sh, (position.y / sh * 2 - 1) * h, position.z);
    }
    /// <summary>
    /// Draws nothing here, while Unity's Camera.Render renders the camera's view into its target.
    /// </summary>
    public void Render()
    {
    }
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; }
    public int cullingMask { get; set; }
    public RenderTexture targetTexture { get; set; }
    public static Camera main
    {
        get
        {
            foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                if (c.tag == "MainCamera" && c.isActiveAndEnabled) return c;
            return null;
        }
    }
}

public class Gizmos
{
    public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale)
    {
    }
}

public class Graphics
{
    /// <summary>
    /// Copies nothing here, while Unity's Blit draws source into dest through the material.
    /// </summary>
    public static void Blit(Texture source, RenderTexture dest, Material mat)
    {
    }
}

public class Light : Behaviour
{
    public Color color { get; set; }
}

public class LightmapData
{
    public Texture2D lightmapColor { get; set; }
}

public class LightmapSettings : Object
{
    public static LightmapData[] lightmaps { get; set; }
}

public class Material : Object
{
    /// <summary>
    /// Throws here, while Unity returns whether the material has the named property.
    /// </summary>
    public bool HasProperty(string name)
    {
        throw new NotImplementedException();
    }
    public Texture GetTexture(string name)
    {
        throw new NotImplementedException();
    }
    public Color color { get; set; }
    public Shader shader { get; set; }
    public Texture mainTexture { get; set; }
}

public class Mesh : Object
{
}

public class MeshFilter : Component
{
    public Mesh sharedMesh { get; set; }
}

public class Renderer : Component
{
    public int lightmapIndex { get; set; }
    // one material, shared and own alike (nothing is drawn)
    public Material material { get => sharedMaterial ??= new(); set => sharedMaterial = value; }
    public Material sharedMaterial { get; set; }
}

public class RenderTexture : Texture
{
    public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new();
    public static void ReleaseTemporary(RenderTexture temp)
    {
    }
    public static RenderTexture active { get; set; }
}

public enum RenderTextureFormat
{
    Default = 7,
}

public class Shader : Object
{
}

public class Sprite : Object
{
}

public class TextAsset : Object
{
    public byte[] bytes { get; set; }
}

public class TextMesh : Component
{
    public string text { get; set; }
}

public class Texture : Object
{
}

public class Texture2D : Texture
{
    public Texture2D() { }
    public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) { }
    public Color GetPixelBilinear(float u, float v)
    {
        throw new NotImplementedException();
    }
    public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
    {
    }
    public void ReadPixels(Rect source, int destX, int destY)
    {
    }
}

public enum TextureFormat
{
    RGB24 = 3,
}
