using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class GunInfo
{
    public ObscuredInt count;
    public static GunInfo operator +(GunInfo a, GunInfo b)
    {
        throw new NotImplementedException();
    }
}
