/*
 * A placeable shop that stocks guns by id and gives them to players during a buy window after each
 * spawn. Sync writes the stock into a shared stream with WriteWeapons and sends it by RPC. On
 * receipt, SetWeapons reads it back through ReadWeapons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class WeaponShop : ItemBase
{
    public bool allWeapons;
    public bool deadPlayerDrop;
    public bool infinite;
    public bool loaded;
    public float timeToBuy;
    [NonSerialized]
    public WeaponShopCollection weapons = new WeaponShopCollection();
    public bool canBuy(Player pl)
    {
        // For example, with timeToBuy 30 and a spawn at time 100, buying works until time 130.
        return Time.time - pl.spawnTime < timeToBuy;
    }
    public static void WriteWeapons(BinaryWriter bw, WeaponShopCollection weapons)
    {
        // Layout: the count, then an Int32 id and an Int32 count for each gun, in the order
        // ReadWeapons reads them.
        bw.Write(weapons.Count);
        foreach (var w in weapons)
        {
            bw.Write(w.Key);
            bw.Write((int)w.Value.count);
        }
    }
    // Guns have no price: the local player gets one random gun of each group this shop sells.
    public void AutoBuyRandomWeapons()
    {
        var pl = bs._Player;
        foreach (var g in pl.guns.Where(a => a.canSelect && !a.Disabled && (allWeapons || weapons.ContainsKey(a.id))).GroupBy(a => a.groupNumber))
        {
            var gun = g.Random();
            // When allWeapons is off, the filter has already required this id to be in stock.
            gun.count += allWeapons ? 1 : (int)weapons[gun.id].count;
            if (!infinite && !allWeapons)
                weapons.Remove(gun.id);
        }
        pl.countChanged?.Invoke();
    }
    public void ReadWeapons(BinaryReader br)
    {
        // The old stock is replaced, not merged.
        weapons = new WeaponShopCollection();
        for (int i = br.ReadInt32(); i > 0; i--)
            weapons[br.ReadInt32()] = new GunInfo { count = br.ReadInt32() };
        loaded = true;
    }
    public void Sync()
    {
        // The stream is emptied first so that only this list is sent.
        ms.SetLength(0);
        WriteWeapons(bw, weapons);
        CallRPC(SetWeapons, ms.GetBuffer2());
    }
    [PunRPC]
    void SetWeapons(ArraySegment<byte> bts)
    {
        ms.SetBuffer2(bts);
        ReadWeapons(br);
    }
}
