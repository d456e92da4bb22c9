using System;
using System.Collections.Generic;

public class CacheArray<T>
{
    public CacheArray()
    {
        throw new NotImplementedException();
    }
    public List<T> GetCached()
    {
        throw new NotImplementedException();
    }
    public void SetDirty()
    {
        throw new NotImplementedException();
    }
    public void Setup(Func<IEnumerable<T>> getter, Func<Many<object>> dependencies, ref Action invalidateEvent)
    {
        throw new NotImplementedException();
    }
    public bool inited => throw new NotImplementedException();
}
