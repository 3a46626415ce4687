// Stand-in for Unity's value types and math: vectors, quaternions (Unity's Z-X-Y Euler order,
// angles in degrees), colours, rectangles and Mathf.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    /// <summary>
    /// Any index other than 0 or 1 returns z here, while Unity throws for an index outside 0 to 2.
    /// </summary>
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var axis = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(axis, v) * 2;
        return v + t * q.w + Vector3.Cross(axis, t);
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    static Quaternion AngleAxis(float angle, float x, float y, float z)
    {
        var half = angle * Math.PI / 360;
        var s = (float)Math.Sin(half);
        return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

    public static Quaternion LookRotation(Vector3 forward)
    {
        var length = forward.magnitude;
        if (length == 0)
            return identity;
        return Euler(-(float)(Math.Asin(forward.y / length) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
    }

    // Angles come back in [0, 360).
    public Vector3 eulerAngles
    {
        get
        {
            static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
            return new Vector3(
                Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
        }
        set => this = Euler(value.x, value.y, value.z);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

    public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Clamp((value - a) / (b - a), 0, 1);

    public static float DeltaAngle(float current, float target)
    {
        // For a difference of exactly -180 degrees (or -540, and so on) this returns -180, where
        // Unity returns 180.
        var delta = (target - current) % 360;
        return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
    }
}
