/*
 * Level items that are cloned from prefabs and then registered with the Game. Create must come
 * before Load, because Load walks sceneMeshes, which Create sets. Load adds the item to
 * objectItems and to the list that matches its subtype, so calling it twice registers it twice.
 */
using System.Collections.Generic;
using UnityEngine;
using bsp;

public class ItemBase : bsNetwork
{
    public bool isStatic;
    public bool levelEditorCreated;
    public BSPSubModel bspModel;
    public byte alpha;
    public int materialId;
    public Light light;
    public List<KeyValuePair<int, Transform>> sceneMeshes;
    public List<string> vdfInfo;
    public Transform boundsTr;
    public Transform parent;

    public ItemBase Create(Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion), bool b1 = false, bool b2 = false, bool b3 = false)
    {
        var item = Instantiate(this, pos, rot);
        item.gameObject.SetActive(true);
        // Fresh lists keep a clone from sharing the prefab's vdfInfo and sceneMeshes.
        item.vdfInfo = new List<string>();
        item.sceneMeshes = new List<KeyValuePair<int, Transform>>();
        return item;
    }

    // Takes the item's faces under it and registers it with the game.
    public void Load()
    {
        // Each mesh keeps its world position while it moves under the item.
        foreach (var m in sceneMeshes) m.Value.SetParent(transform, true);
        if (parent) transform.SetParent(parent, true);
        _Game.objectItems.Add(this);
        if (this is Spawn spawn) _Game.spawns.Add(spawn);
        if (this is Glass glass) _Game.glasses.Add(glass);
        if (this is BombPlace bombPlace)
        {
            // Bounds come from the BSP sub-model, which must be set. The Game's BombPlace list is
            // created for the first bomb place, since the field starts null.
            bombPlace.bounds = bspModel.bounds;
            (_Game.BombPlace ??= new List<BombPlace>()).Add(bombPlace);
        }
    }
}
