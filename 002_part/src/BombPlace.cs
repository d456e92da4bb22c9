/*
 * An item whose bounds ItemBase.Load copies from its BSP sub-model.
 */
using UnityEngine;

public class BombPlace : ItemBase
{
    public Bounds bounds;
}
