using System;
using System.Collections.Generic;

public class GunDict : Dictionary<int, GunBase>
{
    public GunDict()
    {
        throw new NotImplementedException();
    }
    public List<GunBase> Values => throw new NotImplementedException();
}
