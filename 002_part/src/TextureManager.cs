using System;
using UnityEngine;

public static class TextureManager
{
    public static Texture2D Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
    {
        throw new NotImplementedException();
    }
}
