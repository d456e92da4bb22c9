using System;
using UnityEngine;

public class Glass : ItemBase
{
    public int lifeDef;
    public void SetLife(int life, Vector3 pos)
    {
        throw new NotImplementedException();
    }
}
