/*
 * Wraps a params array. GetEnumerator lets foreach walk it, and CacheArray compares its items
 * element by element.
 */
using System.Collections.Generic;

public class Many<T>
{
    public T[] items;
    public Many(params T[] items)
    {
        this.items = items;
    }
    public IEnumerator<T> GetEnumerator()
    {
        return ((IEnumerable<T>)items).GetEnumerator();
    }
}
