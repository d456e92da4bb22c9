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
    // the capsule's box, radius 0.5
    public override Bounds bounds => new() { center = transform.position + center, size = new Vector3(1, height, 1) };
    public float height { get; set; } = 2;
    public Vector3 center { get; set; }
    public Vector3 velocity { get; private set; }
}

public class Collider : Component
{
    // a unit box scaled by the transform
    public virtual Bounds bounds => new() { center = transform.position, size = transform.lossyScale };
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
}

public class Collision
{
    // filled by whoever reports the hit (the physics here reports none)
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
    // The floor at y = 0, hit from above, and the enabled colliders of the layers in the mask by their bounds;
    // a ray that starts inside a collider goes out through it
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        var d = direction.normalized;
        float dist = d.y < 0 && origin.y >= 0 ? origin.y / -d.y : float.PositiveInfinity;
        hitInfo = new RaycastHit { normal = Vector3.up };
        foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
        {
            var b = c.bounds;
            if (!c.enabled || c.isTrigger || (layerMask >> c.gameObject.layer & 1) == 0 || b.Contains(origin)) continue;
            float far = dist, x = Enter(origin.x, d.x, b.min.x, b.max.x, ref far), y = Enter(origin.y, d.y, b.min.y, b.max.y, ref far),
                z = Enter(origin.z, d.z, b.min.z, b.max.z, ref far), t = Mathf.Max(x, Mathf.Max(y, z));
            if (t < 0 || t > far) continue;
            dist = t;
            hitInfo.transform = c.transform;
            hitInfo.normal = t == x ? new Vector3(-MathF.Sign(d.x), 0, 0) : t == y ? new Vector3(0, -MathF.Sign(d.y), 0) : new Vector3(0, 0, -MathF.Sign(d.z));
        }
        hitInfo.point = origin + d * dist;
        if (dist > maxDistance) hitInfo = default;
        return dist <= maxDistance;
    }
    // Where the ray enters the slab between lo and hi; far becomes where it leaves at the latest
    static float Enter(float o, float v, float lo, float hi, ref float far)
    {
        float a = (lo - o) / v, b = (hi - o) / v;
        if (v == 0) far = o < lo || o > hi ? -1 : far;
        else far = Mathf.Min(far, Mathf.Max(a, b));
        return v == 0 ? float.NegativeInfinity : Mathf.Min(a, b);
    }
    public static void SyncTransforms()
    {
    }
    public static Vector3 gravity { get; set; } = new(0, -9.81f, 0);
}

public class Rigidbody : Component
{
    // Falls under gravity until it lies on the floor
    internal void Step()
    {
        if (isKinematic) return;
        velocity += Physics.gravity * Time.fixedDeltaTime;
        var p = position + velocity * Time.fixedDeltaTime;
        if (p.y <= 0)
        {
            p.y = 0;
            velocity = Vector3.zero;
        }
        position = p;
    }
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
