/*
 * An item holding a teleport flag, target names, and move and rotate vectors.
 */
using UnityEngine;

public class Door : ItemBase
{
    public bool teleport;
    public string target;
    public string targetName;
    public Vector3 move;
    public Vector3 rotate;
}
