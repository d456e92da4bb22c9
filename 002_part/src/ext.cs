using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public static class ext
{
    public static ArraySegment<byte> GetBuffer2(this MemoryStream ms)
    {
        throw new NotImplementedException();
    }
    public static bool EndsWithC(this string s, string value)
    {
        throw new NotImplementedException();
    }
    public static bool StartsWithC(this string s, string value)
    {
        throw new NotImplementedException();
    }
    public static float Sum<T>(this IEnumerable<T> e, Func<T, float, float> accumulate)
    {
        throw new NotImplementedException();
    }
    public static IEnumerable<T> Concat2<T>(this IEnumerable<T> e, T item)
    {
        throw new NotImplementedException();
    }
    public static IEnumerator AsCoroutine3(this Task task)
    {
        throw new NotImplementedException();
    }
    public static int IndexOf<T>(this IEnumerable<T> e, T item)
    {
        throw new NotImplementedException();
    }
    public static List<T> ToListNonAlloc<T>(this IEnumerable<T> e)
    {
        throw new NotImplementedException();
    }
    public static string Join(this IEnumerable<string> e, string separator)
    {
        throw new NotImplementedException();
    }
    public static string Or(this string s, string other)
    {
        throw new NotImplementedException();
    }
    public static string ReflectedName(this Type t)
    {
        throw new NotImplementedException();
    }
    public static string ToStringC(this object o)
    {
        return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string[] SplitToLines(this string s)
    {
        return s.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
    }
    public static StringBuilder Append(this StringBuilder sb, params object[] args)
    {
        foreach (var a in args) sb.Append(a);
        return sb;
    }
    public static T Component<T>(this Component c, Action<T> init = null)
    {
        throw new NotImplementedException();
    }
    public static T Component<T>(this GameObject g, Action<T> init = null)
    {
        throw new NotImplementedException();
    }
    public static T FirstOrDefault<T, K>(this IEnumerable<T> e, Func<T, K> selector, K value)
    {
        throw new NotImplementedException();
    }
    public static T GetComponentNonAlloc<T>(this Component c)
    {
        throw new NotImplementedException();
    }
    public static T LastElement<T>(this IEnumerable<T> e)
    {
        throw new NotImplementedException();
    }
    public static T Random<T>(this IEnumerable<T> e)
    {
        throw new NotImplementedException();
    }
    public static T ToObject<T>(this int viewId)
    {
        throw new NotImplementedException();
    }
    public static T[] Fill<T>(this T[] array, Func<int, T> create)
    {
        throw new NotImplementedException();
    }
    public static V GetOrAdd<K, V>(this Dictionary<K, V> d, K key, V value)
    {
        throw new NotImplementedException();
    }
    public static V GetOrCreate<K, V>(this Dictionary<K, V> d, K key)
    {
        throw new NotImplementedException();
    }
    public static Vector3 MouseToEuler(this Vector2 mouse)
    {
        throw new NotImplementedException();
    }
    public static Vector3 SetY(this Vector3 v, float y)
    {
        throw new NotImplementedException();
    }
    public static Vector3 ZeroY(this Vector3 v)
    {
        throw new NotImplementedException();
    }
    public static void SetBuffer2(this MemoryStream ms, ArraySegment<byte> bytes)
    {
        throw new NotImplementedException();
    }
    public static Event lastEvent;
    public static int lastRandom;
    public static bool Contains<T>(IEnumerable<T> list, T item)
    {
        throw new NotImplementedException();
    }
    public static void Block(string message)
    {
        // The game stops here: from now on the GUI window shows only this message and input is off.
        Debug.LogError(message);
        GuiClasses.win.block = message;
    }
}
