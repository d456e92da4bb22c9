// Stand-in for the Unity engine: Physics.
using System;

namespace UnityEngine;

public class BoxCollider : Collider
{
}

public class CharacterController : Collider
{
    // Moves by the motion; the floor at y = 0 stops the capsule's bottom
    public CollisionFlags Move(Vector3 motion)
    {
        if (!enabled) return 0;
        var old = transform.position;
        var p = old + motion;
        float bottom = p.y + center.y - height / 2;
        isGrounded = bottom <= 0;
        if (isGrounded) p.y -= bottom;
        transform.position = p;
        velocity = Time.deltaTime > 0 ? (p - old) * (1 / Time.deltaTime) : Vector3.zero;
        return isGrounded ? CollisionFlags.Below : 0;
    }
    public bool isGrounded { get; private set; }
    public float height { get; set; } = 2;
    public Vector3 center { get; set; }
    public Vector3 velocity { get; private set; }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
}

public class Collision
{
    // filled by whoever reports the hit (the floor-only world reports none)
    public Rigidbody rigidbody { get; set; }
    public Vector3 relativeVelocity { get; set; }
}

public enum CollisionFlags
{
    Below = 4,
}

public class ControllerColliderHit
{
}

public class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
        Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
        Raycast(origin, direction, out _, maxDistance, layerMask);
    // The world's only collider is the floor at y = 0, hit from above
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        var d = direction.normalized;
        float dist = d.y < 0 && origin.y >= 0 ? origin.y / -d.y : float.PositiveInfinity;
        hitInfo = dist <= maxDistance ? new RaycastHit { point = origin + d * dist, normal = Vector3.up } : default;
        return dist <= maxDistance;
    }
    public static void SyncTransforms()
    {
    }
    public static Vector3 gravity { get; set; } = new(0, -9.81f, 0);
}

public class Rigidbody : Component
{
    public bool isKinematic { get; set; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    public RigidbodyInterpolation interpolation { get; set; }
    public Vector3 angularVelocity { get; set; }
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Vector3 velocity { get; set; }
}

public enum RigidbodyInterpolation
{
    Interpolate = 1,
}
