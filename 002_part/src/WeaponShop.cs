using System;
using System.IO;

public class WeaponShop : ItemBase
{
    public bool allWeapons;
    public bool deadPlayerDrop;
    public bool infinite;
    public bool loaded;
    public float timeToBuy;
    public WeaponShopCollection weapons;
    public bool canBuy(Player pl)
    {
        throw new NotImplementedException();
    }
    public static void WriteWeapons(BinaryWriter bw, WeaponShopCollection weapons)
    {
        throw new NotImplementedException();
    }
    public void AutoBuyRandomWeapons()
    {
        throw new NotImplementedException();
    }
    public void ReadWeapons(BinaryReader br)
    {
        throw new NotImplementedException();
    }
    public void Sync()
    {
        throw new NotImplementedException();
    }
}
