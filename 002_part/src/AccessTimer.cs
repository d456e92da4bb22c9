using System;

public class AccessTimer<T>
{
    public static implicit operator T(AccessTimer<T> timer)
    {
        throw new NotImplementedException();
    }
    public AccessTimer(float interval, bool b, string name)
    {
        throw new NotImplementedException();
    }
    public float interval { get; set; }
    public Func<T> autoUpdate { get; set; }
    public T value => throw new NotImplementedException();
}
