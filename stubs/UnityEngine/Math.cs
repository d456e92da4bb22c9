// Stand-in for the Unity engine: Math.
using System;

namespace UnityEngine;

public struct Bounds
{
    public bool Contains(Vector3 p)
    {
        Vector3 a = min, b = a + size;
        return p.x >= a.x && p.y >= a.y && p.z >= a.z && p.x <= b.x && p.y <= b.y && p.z <= b.z;
    }
    public Vector3 center { get; set; }
    public Vector3 max => center + size * 0.5f;
    public Vector3 min => center - size * 0.5f;
    public Vector3 size { get; set; }
}

public struct Color
{
    /// <summary>
    /// r, g and b are private here, unlike Unity's public fields, so only a can be reached.
    /// </summary>
    float r, g, b;
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
    public Color() { }
    public float a;
    public static Color green => new(0, 1, 0);
    public static Color red => new(1, 0, 0);
    public static Color white => new(1, 1, 1);
    public static Color yellow => new(1, 0.92f, 0.016f);
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Abs(float f) => Math.Abs(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float DeltaAngle(float current, float target)
    {
        float d = (target - current) % 360;
        if (d < 0) d += 360;
        return d > 180 ? d - 360 : d;
    }
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    public static float Max(float a, float b) => Math.Max(a, b);
    public static float Min(float a, float b) => Math.Min(a, b);
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Abs(target - current) <= maxDelta ? target : current + MathF.Sign(target - current) * maxDelta;
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static int Max(int a, int b) => Math.Max(a, b);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static int RoundToInt(float f) => (int)MathF.Round(f);
}

public struct Quaternion
{
    /// <summary>
    /// The components are private, unlike Unity, where x, y, z and w are public fields.
    /// </summary>
    float x, y, z, w;
    Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    static Quaternion Axis(float deg, int i)
    {
        float h = deg * 0.5f / Mathf.Rad2Deg, s = MathF.Sin(h);
        return new(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, MathF.Cos(h));
    }
    // Unity's order: z first, then x, then y
    public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
    public static Quaternion LookRotation(Vector3 f) => f == Vector3.zero ? identity
        : Euler(-Mathf.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
    static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    /// <summary>
    /// Slerp clamps t to 0..1, so a negative maxDegreesDelta leaves from unchanged, unlike Unity,
    /// which turns away from to.
    /// </summary>
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = MathF.Acos(Math.Min(Math.Abs(Dot(from, to)), 1)) * 2 * Mathf.Rad2Deg;
        return angle == 0 ? to : Slerp(from, to, maxDegreesDelta / angle);
    }
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        float d = Dot(a, b), s = 1;
        if (d < 0) { d = -d; s = -1; }
        float wa = 1 - t, wb = t;
        if (d < 0.9995f)
        {
            float th = MathF.Acos(d), sn = MathF.Sin(th);
            wa = MathF.Sin(wa * th) / sn;
            wb = MathF.Sin(t * th) / sn;
        }
        wb *= s;
        var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        float m = MathF.Sqrt(Dot(q, q));
        return new(q.x / m, q.y / m, q.z / m, q.w / m);
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
    public static Quaternion identity => new(0, 0, 0, 1);
    public Vector3 eulerAngles
    {
        get
        {
            float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
            float ry = Math.Abs(sx) > 0.99999f ? Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z))
                : Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
            float rz = Math.Abs(sx) > 0.99999f ? 0 : Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            return new Vector3(Deg(MathF.Asin(sx)), Deg(ry), Deg(rz));
        }
    }
    static float Deg(float r)
    {
        r *= Mathf.Rad2Deg;
        return r < 0 ? r + 360 : r;
    }
}

public static class Random
{
    static readonly System.Random rnd = new();
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rnd.Next(minInclusive, maxExclusive) : minInclusive;
    public static float value => (float)rnd.NextDouble();
    public static Vector2 insideUnitCircle
    {
        get
        {
            float a = value * 2 * MathF.PI, r = MathF.Sqrt(value);
            return new Vector2(MathF.Cos(a) * r, MathF.Sin(a) * r);
        }
    }
    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 v;
            do v = new Vector3(Range(-1f, 1), Range(-1f, 1), Range(-1f, 1));
            while (v.magnitude > 1);
            return v;
        }
    }
}

public struct Ray
{
    /// <summary>
    /// origin and direction are internal here, unlike Unity's public properties.
    /// </summary>
    internal Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Transform transform { get; internal set; }
    public Vector2 lightmapCoord { get; internal set; }
    public Vector3 normal { get; internal set; }
    public Vector3 point { get; internal set; }
}

public struct Rect
{
    /// <summary>
    /// The fields are internal, unlike Unity, whose x, y, width and height are public properties.
    /// </summary>
    internal float x, y, width, height;
    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public struct Vector2
{
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
    public float x;
    public float y;
    public static Vector2 Scale(Vector2 a, Vector2 b) => new(a.x * b.x, a.y * b.y);
    public static bool operator !=(Vector2 lhs, Vector2 rhs) => !(lhs == rhs);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 one => new(1, 1);
    public static Vector2 zero => default;
    public Vector2 normalized => ((Vector3)this).normalized;
    public static bool operator ==(Vector2 lhs, Vector2 rhs) => (Vector3)lhs == (Vector3)rhs;
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
    public Vector3(float x, float y) : this(x, y, 0) { }
    public float x;
    public float y;
    public float z;
    public static float Angle(Vector3 from, Vector3 to)
    {
        float m = from.magnitude * to.magnitude;
        return m < 1e-15f ? 0 : MathF.Acos(Mathf.Clamp(Dot(from, to) / m, -1, 1)) * Mathf.Rad2Deg;
    }
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var d = target - current;
        float m = d.magnitude;
        return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
    }
    // Rotates a towards b and interpolates the length
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        float ma = a.magnitude, mb = b.magnitude;
        Vector3 an = a.normalized, bn = b.normalized;
        float d = Mathf.Clamp(Dot(an, bn), -1, 1), th = MathF.Acos(d) * t;
        var perp = (bn - an * d).normalized;
        if (perp == zero) perp = Cross(an, Math.Abs(an.y) < 0.9f ? up : right).normalized;
        if (ma == 0 || mb == 0) return Lerp(a, b, t);
        return (an * MathF.Cos(th) + perp * MathF.Sin(th)) * Mathf.Lerp(ma, mb, t);
    }
    public static bool operator !=(Vector3 lhs, Vector3 rhs) => !(lhs == rhs);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public static Vector3 back => new(0, 0, -1);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 left => new(-1, 0, 0);
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 zero => default;
    public Vector3 normalized
    {
        get
        {
            float m = magnitude;
            return m > 1e-5f ? this * (1 / m) : zero;
        }
    }
    // Unity compares vectors approximately
    public static bool operator ==(Vector3 lhs, Vector3 rhs)
    {
        var d = lhs - rhs;
        return Dot(d, d) < 9.99999944E-11f;
    }
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}
