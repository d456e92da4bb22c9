/*
 * Holds a getter's result until the hooked event marks it dirty. Setup must run before GetCached,
 * which calls the getter at most once per invalidation.
 */
using System;

public class Cache<T>
{
    Func<T> getter;
    bool dirty = true;
    T value;
    public T GetCached()
    {
        if (dirty)
            value = getter();
        dirty = false;
        return value;
    }
    public void Setup(Func<T> getter, ref Action invalidateEvent)
    {
        this.getter = getter;
        invalidateEvent += () => dirty = true;
    }
    public bool inited => getter != null;
}
