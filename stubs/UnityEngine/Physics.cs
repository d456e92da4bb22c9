// Stand-in for the Unity engine: Physics.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public CollisionFlags Move(Vector3 motion)
    {
        throw new NotImplementedException();
    }
        public bool isGrounded => throw new NotImplementedException();
        public float height { get; set; }
        public Vector3 center { get; set; }
        public Vector3 velocity => throw new NotImplementedException();
    }

    public class Collider : Component
    {
        public bool enabled { get; set; }
        public bool isTrigger { get; set; }
    }

    public class Collision
    {
        public Rigidbody rigidbody => throw new NotImplementedException();
        public Vector3 relativeVelocity => throw new NotImplementedException();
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
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        throw new NotImplementedException();
    }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
    {
        throw new NotImplementedException();
    }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        throw new NotImplementedException();
    }
        public static void SyncTransforms()
    {
        throw new NotImplementedException();
    }
        public static Vector3 gravity { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Quaternion rotation { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
    }

    public enum RigidbodyInterpolation
    {
        Interpolate = 1,
    }
}
