using System;

public class TransformCache
{
    public void Add(TransformCache other)
    {
        throw new NotImplementedException();
    }
    public bool active { get; set; }
    public bool visible { get; set; }
}
