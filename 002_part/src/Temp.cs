using System;
using System.Collections.Generic;

public class Temp<T>
{
    public static List<T> GetTempList()
    {
        throw new NotImplementedException();
    }
}
