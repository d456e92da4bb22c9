using UnityEngine;

public class BombPlace
{
    public Bounds bounds;
}
