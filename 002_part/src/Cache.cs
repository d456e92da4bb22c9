using System;

public class Cache<T>
{
    public Cache()
    {
        throw new NotImplementedException();
    }
    public T GetCached()
    {
        throw new NotImplementedException();
    }
    public void Setup(Func<T> getter, ref Action invalidateEvent)
    {
        throw new NotImplementedException();
    }
    public bool inited => throw new NotImplementedException();
}
