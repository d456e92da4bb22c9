/*
 * Hands out one shared list per element type, emptied on every call.
 */
using System.Collections.Generic;

public class Temp<T>
{
    static List<T> list = new List<T>();
    public static List<T> GetTempList()
    {
        list.Clear();
        return list;
    }
}
