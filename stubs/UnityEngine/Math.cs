// Stand-in for the Unity engine: Math.
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public bool Contains(Vector3 point)
    {
        throw new NotImplementedException();
    }
        public Vector3 center { get; set; }
        public Vector3 min => throw new NotImplementedException();
        public Vector3 size { get; set; }
    }

    public struct Color
    {
        public Color(float r, float g, float b) => throw new NotImplementedException();
        public Color()
    {
        throw new NotImplementedException();
    }
        public float a;
        public static Color green => throw new NotImplementedException();
        public static Color red => throw new NotImplementedException();
        public static Color white => throw new NotImplementedException();
        public static Color yellow => throw new NotImplementedException();
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Abs(float f)
    {
        throw new NotImplementedException();
    }
        public static float Atan2(float y, float x)
    {
        throw new NotImplementedException();
    }
        public static float Clamp(float value, float min, float max)
    {
        throw new NotImplementedException();
    }
        public static float DeltaAngle(float current, float target)
    {
        throw new NotImplementedException();
    }
        public static float Lerp(float a, float b, float t)
    {
        throw new NotImplementedException();
    }
        public static float Max(float a, float b)
    {
        throw new NotImplementedException();
    }
        public static float Min(float a, float b)
    {
        throw new NotImplementedException();
    }
        public static float MoveTowards(float current, float target, float maxDelta)
    {
        throw new NotImplementedException();
    }
        public static float Pow(float f, float p)
    {
        throw new NotImplementedException();
    }
        public static int Max(int a, int b)
    {
        throw new NotImplementedException();
    }
        public static int Min(int a, int b)
    {
        throw new NotImplementedException();
    }
        public static int RoundToInt(float f)
    {
        throw new NotImplementedException();
    }
    }

    public struct Quaternion
    {
        public static Quaternion Euler(float x, float y, float z)
    {
        throw new NotImplementedException();
    }
        public static Quaternion Euler(Vector3 euler)
    {
        throw new NotImplementedException();
    }
        public static Quaternion Inverse(Quaternion rotation)
    {
        throw new NotImplementedException();
    }
        public static Quaternion LookRotation(Vector3 forward)
    {
        throw new NotImplementedException();
    }
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        throw new NotImplementedException();
    }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        throw new NotImplementedException();
    }
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
    {
        throw new NotImplementedException();
    }
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        throw new NotImplementedException();
    }
        public static Quaternion identity => throw new NotImplementedException();
        public Vector3 eulerAngles => throw new NotImplementedException();
    }

    public static class Random
    {
        public static float Range(float minInclusive, float maxInclusive)
    {
        throw new NotImplementedException();
    }
        public static int Range(int minInclusive, int maxExclusive)
    {
        throw new NotImplementedException();
    }
        public static float value => throw new NotImplementedException();
        public static Vector2 insideUnitCircle => throw new NotImplementedException();
        public static Vector3 insideUnitSphere => throw new NotImplementedException();
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
    {
        throw new NotImplementedException();
    }
    }

    public struct RaycastHit
    {
        public Transform transform => throw new NotImplementedException();
        public Vector2 lightmapCoord => throw new NotImplementedException();
        public Vector3 normal => throw new NotImplementedException();
        public Vector3 point => throw new NotImplementedException();
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
    {
        throw new NotImplementedException();
    }
    }

    public struct Vector2
    {
        public static implicit operator Vector2(Vector3 v)
    {
        throw new NotImplementedException();
    }
        public static implicit operator Vector3(Vector2 v)
    {
        throw new NotImplementedException();
    }
        public Vector2(float x, float y)
    {
        throw new NotImplementedException();
    }
        public float x;
        public float y;
        public static Vector2 Scale(Vector2 a, Vector2 b)
    {
        throw new NotImplementedException();
    }
        public static bool operator !=(Vector2 lhs, Vector2 rhs)
    {
        throw new NotImplementedException();
    }
        public static Vector2 operator *(Vector2 a, float d)
    {
        throw new NotImplementedException();
    }
        public static Vector2 operator /(Vector2 a, float d)
    {
        throw new NotImplementedException();
    }
        public static Vector2 operator +(Vector2 a, Vector2 b)
    {
        throw new NotImplementedException();
    }
        public static Vector2 one => throw new NotImplementedException();
        public static Vector2 zero => throw new NotImplementedException();
        public Vector2 normalized => throw new NotImplementedException();
        public static bool operator ==(Vector2 lhs, Vector2 rhs)
    {
        throw new NotImplementedException();
    }
    }

    public struct Vector3
    {
        public Vector3(float x, float y, float z)
    {
        throw new NotImplementedException();
    }
        public Vector3(float x, float y)
    {
        throw new NotImplementedException();
    }
        public float x;
        public float y;
        public float z;
        public static float Angle(Vector3 from, Vector3 to)
    {
        throw new NotImplementedException();
    }
        public static float Distance(Vector3 a, Vector3 b)
    {
        throw new NotImplementedException();
    }
        public static float Dot(Vector3 lhs, Vector3 rhs)
    {
        throw new NotImplementedException();
    }
        public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
    {
        throw new NotImplementedException();
    }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        throw new NotImplementedException();
    }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        throw new NotImplementedException();
    }
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        throw new NotImplementedException();
    }
        public static bool operator !=(Vector3 lhs, Vector3 rhs)
    {
        throw new NotImplementedException();
    }
        public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        throw new NotImplementedException();
    }
        public static Vector3 operator -(Vector3 a)
    {
        throw new NotImplementedException();
    }
        public static Vector3 operator *(Vector3 a, float d)
    {
        throw new NotImplementedException();
    }
        public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        throw new NotImplementedException();
    }
        public float magnitude => throw new NotImplementedException();
        public static Vector3 back => throw new NotImplementedException();
        public static Vector3 down => throw new NotImplementedException();
        public static Vector3 forward => throw new NotImplementedException();
        public static Vector3 left => throw new NotImplementedException();
        public static Vector3 right => throw new NotImplementedException();
        public static Vector3 up => throw new NotImplementedException();
        public static Vector3 zero => throw new NotImplementedException();
        public Vector3 normalized => throw new NotImplementedException();
        public static bool operator ==(Vector3 lhs, Vector3 rhs)
    {
        throw new NotImplementedException();
    }
    }
}
