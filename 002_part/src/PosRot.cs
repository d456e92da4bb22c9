/*
 * Pairs a world position with a team, as Spawn.spawn builds it.
 */
using UnityEngine;

public class PosRot
{
    public TeamEnum team;
    public Vector3 pos;
}
