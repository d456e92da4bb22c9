using System;
using System.Collections.Generic;

public class Many<T>
{
    public Many(params T[] items)
    {
        throw new NotImplementedException();
    }
    public IEnumerator<T> GetEnumerator()
    {
        throw new NotImplementedException();
    }
}
