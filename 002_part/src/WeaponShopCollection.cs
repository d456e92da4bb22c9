using System;

public class WeaponShopCollection
{
    public WeaponShopCollection()
    {
        throw new NotImplementedException();
    }
    public GunInfo this[int id] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
}
