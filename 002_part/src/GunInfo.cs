/*
 * A count holder; + returns a new info with both counts summed.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class GunInfo
{
    public ObscuredInt count;
    public static GunInfo operator +(GunInfo a, GunInfo b)
    {
        return new GunInfo { count = (int)a.count + (int)b.count };
    }
}
