using UnityEngine;

/// <summary>
/// A plain holder for one Unity Camera reference.
/// </summary>
public class MyCamera
{
    public Camera camera;
}
