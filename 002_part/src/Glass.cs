/*
 * A breakable item: SetLife at zero or below removes it and hides it.
 */
using System;
using UnityEngine;

public class Glass : ItemBase
{
    public int lifeDef;
    public void SetLife(int life, Vector3 pos)
    {
        if (life > 0) return;
        _Game.glasses.Remove(this);
        gameObject.SetActive(false);
    }
}
