using System;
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
        throw new NotImplementedException();
    }
    public void Load()
    {
        throw new NotImplementedException();
    }
}
