/*
 * A static entry point for building a navigation mesh from a root Transform.
 */
using System;
using UnityEngine;

public static class NavMeshBuilder
{
    public static void BuildNavMesh(Transform root)
    {
        throw new NotImplementedException();
    }
}
