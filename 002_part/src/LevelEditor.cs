/*
 * Holds the prefabs for level items and the level's root transforms. GunBase.RpcDropWeapon clones
 * buyZonePrefab for dropped weapons.
 */
using UnityEngine;

public class LevelEditor : bs
{
    public ItemBase bombPlacePrefab;
    public ItemBase doorPrefab;
    public ItemBase glassPrefab;
    public ItemBase ladderPrefab;
    public ItemBase lightPrefab;
    public ItemBase spawnCtPrefab;
    public ItemBase spawnTPrefab;
    public ItemBase sunLightPrefab;
    public ItemBase wallPrefab;
    public Transform[] level;
    public WeaponShop buyZonePrefab;
}
