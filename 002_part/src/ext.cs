/*
 * Static extension helpers shared across the game: culture-free string tests, small sequence
 * queries, Unity component and vector conveniences, MemoryStream copying, dictionary lookups that
 * insert on a miss, and Block, which logs an error and hands the message to GuiClasses.win. Random
 * records its pick in the static lastRandom.
 */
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
        // ToArray copies only the written length, so the segment holds the stream's data without
        // spare capacity.
        return new ArraySegment<byte>(ms.ToArray());
    }
    public static bool EndsWithC(this string s, string value)
    {
        // Compares ordinally, character by character, so no culture changes the result.
        return s.EndsWith(value, StringComparison.Ordinal);
    }
    public static bool StartsWithC(this string s, string value)
    {
        return s.StartsWith(value, StringComparison.Ordinal);
    }
    public static float Sum<T>(this IEnumerable<T> e, Func<T, float, float> accumulate)
    {
        float s = 0;
        // The accumulator gets each item and the running total and returns the new total; (a, s)
        // => s + a gives a plain sum.
        foreach (var a in e)
            s = accumulate(a, s);
        return s;
    }
    public static IEnumerable<T> Concat2<T>(this IEnumerable<T> e, T item)
    {
        return System.Linq.Enumerable.Append(e, item);
    }
    public static IEnumerator AsCoroutine3(this Task task)
    {
        while (!task.IsCompleted) yield return null;
        // The task is polled once per frame. A faulted task rethrows its first inner exception in
        // the coroutine, and a cancelled one ends without throwing.
        if (task.IsFaulted) throw task.Exception.InnerException;
    }
    public static int IndexOf<T>(this IEnumerable<T> e, T item)
    {
        int i = 0;
        foreach (var a in e)
        {
            // Uses object.Equals, so null matches null and boxed values compare by value; returns
            // -1 when the item is absent.
            if (Equals(a, item))
                return i;
            i++;
        }
        return -1;
    }
    public static List<T> ToListNonAlloc<T>(this IEnumerable<T> e)
    {
        var l = Temp<T>.GetTempList();
        l.AddRange(e);
        return l;
    }
    public static string Join(this IEnumerable<string> e, string separator)
    {
        return string.Join(separator, e);
    }
    public static string Or(this string s, string other)
    {
        // Both null and "" fall back to other.
        return string.IsNullOrEmpty(s) ? other : s;
    }
    public static string ReflectedName(this Type t)
    {
        throw new NotImplementedException();
    }
    public static string ToStringC(this object o)
    {
        // Uses the invariant culture: 1.5 becomes "1.5" under any locale.
        return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
    }
    public static string[] SplitToLines(this string s)
    {
        // "\r\n" is listed first so Windows line ends leave no stray \r; blank lines are dropped.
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
    public static T Component<T>(this GameObject g, Action<T> init = null) where T : Component
    {
        // AddComponent always adds a new component, and init runs only after that.
        var c = g.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }
    public static T FirstOrDefault<T, K>(this IEnumerable<T> e, Func<T, K> selector, K value)
    {
        // Compares the selected value with object.Equals and returns default(T) when nothing
        // matches.
        return System.Linq.Enumerable.FirstOrDefault(e, a => Equals(selector(a), value));
    }
    public static T GetComponentNonAlloc<T>(this Component c)
    {
        return c.GetComponent<T>();
    }
    public static T LastElement<T>(this IEnumerable<T> e)
    {
        return System.Linq.Enumerable.Last(e);
    }
    public static T Random<T>(this IEnumerable<T> e)
    {
        var l = new List<T>(e);
        // An empty sequence returns default and leaves lastRandom unchanged.
        if (l.Count == 0)
            return default(T);
        // The integer Range excludes its maximum, so the index runs from 0 to Count - 1.
        lastRandom = UnityEngine.Random.Range(0, l.Count);
        return l[lastRandom];
    }
    public static T ToObject<T>(this int viewId) where T : bsNetwork
    {
        // A linear search over the loaded objects of type T by viewId, returning null when none
        // match.
        foreach (T a in UnityEngine.Object.FindObjectsOfType(typeof(T)))
            if (a.viewId == viewId)
                return a;
        return null;
    }
    public static T[] Fill<T>(this T[] array, Func<int, T> create)
    {
        for (int i = 0; i < array.Length; i++)
            array[i] = create(i);
        return array;
    }
    public static V GetOrAdd<K, V>(this Dictionary<K, V> d, K key, V value)
    {
        // TryAdd fails on an existing key, so the stored value is returned and the passed one is
        // discarded.
        return d.TryAdd(key, value) ? value : d[key];
    }
    public static V GetOrCreate<K, V>(this Dictionary<K, V> d, K key) where V : new()
    {
        if (!d.TryGetValue(key, out var v))
            d[key] = v = new V();
        return v;
    }
    public static Vector3 MouseToEuler(this Vector2 mouse)
    {
        // x goes to the y angle and y, negated, to the x angle: (2, 3) gives (-3, 2, 0).
        return new Vector3(-mouse.y, mouse.x, 0);
    }
    public static Vector3 SetY(this Vector3 v, float y)
    {
        // Vector3 is a struct, so v is a copy and the caller's vector is untouched.
        v.y = y;
        return v;
    }
    public static Vector3 ZeroY(this Vector3 v)
    {
        return v.SetY(0);
    }
    public static void SetBuffer2(this MemoryStream ms, ArraySegment<byte> bytes)
    {
        // Truncates, writes the segment's bytes, then rewinds so the next read starts at the
        // beginning.
        ms.SetLength(0);
        ms.Write(bytes.Array, bytes.Offset, bytes.Count);
        ms.Position = 0;
    }
    public static Event lastEvent;
    public static int lastRandom;
    public static bool Contains<T>(IEnumerable<T> list, T item)
    {
        return System.Linq.Enumerable.Contains(list, item);
    }
    public static void Block(string message)
    {
        // The game stops here: from now on the GUI window shows only this message and input is off.
        Debug.LogError(message);
        GuiClasses.win.block = message;
    }
}
