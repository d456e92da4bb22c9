using UnityEngine;

public static class TextureManager
{
    /// <summary>
    /// A static factory that forwards straight to Unity's Texture2D constructor.
    /// </summary>
    public static Texture2D Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
    {
        return new Texture2D(width, height, format, mipChain, linear);
    }
}
