/*
 * Gun info by id; reads through the indexer go through GetOrCreate.
 */
using System.Collections.Generic;

public class WeaponShopCollection : Dictionary<int, GunInfo>
{
    public new GunInfo this[int id] { get { return this.GetOrCreate(id); } set { base[id] = value; } }
}
