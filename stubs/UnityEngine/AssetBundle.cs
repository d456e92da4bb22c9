// Stand-in for the Unity engine: AssetBundle.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine;

public class AssetBundle : Object
{
    byte[] data;
    public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { data = File.ReadAllBytes(path) } : null;
    /// <summary>
    /// Scans the raw bytes for scene path text, so paths inside compressed data are not found;
    /// Unity reads the bundle's own list.
    /// </summary>
    public string[] GetAllScenePaths() =>
        Regex.Matches(Encoding.Latin1.GetString(data), @"Assets/[ -~]*?\.unity").Select(m => m.Value).Distinct().ToArray();
    public void Unload(bool unloadAllLoadedObjects) => data = null;
}

// Reads file:// URLs and local paths at once; with no network any other URL fails
public class WWW : IEnumerator
{
    public WWW(string url)
    {
        this.url = url;
        try
        {
            var u = new Uri(url, UriKind.RelativeOrAbsolute);
            if (u.IsAbsoluteUri && !u.IsFile) throw new Exception("Cannot resolve destination host");
            bytes = File.ReadAllBytes(u.IsAbsoluteUri ? u.LocalPath : url);
        }
        catch (Exception e)
        {
            error = e.Message;
        }
    }
    public byte[] bytes { get; } = [];
    public string error { get; }
    public string text => Encoding.UTF8.GetString(bytes);
    public string url { get; }
    public Texture2D texture => new Texture2D { name = Path.GetFileName(url) };
    public object Current => null;
    public bool MoveNext() => false;
    public void Reset()
    {
    }
}
