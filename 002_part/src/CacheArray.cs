/*
 * A cached list that is rebuilt when it is invalidated or when the dependency values change. Each
 * GetCached call evaluates dependencies and compares the result element by element with the last
 * set. Setup must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CacheArray<T>
{
    Func<IEnumerable<T>> getter;
    Func<Many<object>> dependencies;
    object[] deps;
    bool dirty = true;
    List<T> list = new List<T>();
    public List<T> GetCached()
    {
        var d = dependencies().items;
        // On the first call dirty is true, so the comparison with the still null deps is skipped.
        if (dirty || !d.SequenceEqual(deps))
        {
            list = getter().ToList();
            deps = d;
            dirty = false;
        }
        return list;
    }
    public void SetDirty()
    {
        dirty = true;
    }
    public void Setup(Func<IEnumerable<T>> getter, Func<Many<object>> dependencies, ref Action invalidateEvent)
    {
        this.getter = getter;
        this.dependencies = dependencies;
        invalidateEvent += SetDirty;
    }
    public bool inited => getter != null;
}
