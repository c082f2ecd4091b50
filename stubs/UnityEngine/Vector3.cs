// Stand-in for Unity's Vector3, with Unity's rules for normalized, Angle and Slerp.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float magnitude
    {
        get { return MathF.Sqrt(Dot(this, this)); }
    }

    /// <summary>
    /// A vector too short to have a direction gives zero.
    /// </summary>
    public Vector3 normalized
    {
        get
        {
            float length = magnitude;
            return length > 1e-5f ? this * (1f / length) : new Vector3();
        }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    /// <summary>
    /// The angle between the two in degrees, 0 to 180; 0 when either is zero.
    /// </summary>
    public static float Angle(Vector3 from, Vector3 to)
    {
        float lengths = MathF.Sqrt(Dot(from, from) * Dot(to, to));
        if (lengths < 1e-15f)
            return 0f;
        return MathF.Acos(Math.Clamp(Dot(from, to) / lengths, -1f, 1f)) * 180f / MathF.PI;
    }

    /// <summary>
    /// Turns the direction from a toward b by t of the angle between them and blends the lengths;
    /// t is clamped to 0..1.
    /// </summary>
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0f, 1f);
        float lengthA = a.magnitude;
        float lengthB = b.magnitude;
        if (lengthA < 1e-5f || lengthB < 1e-5f)
            return a + (b - a) * t;
        Vector3 from = a.normalized;
        Vector3 to = b.normalized;
        float cos = Math.Clamp(Dot(from, to), -1f, 1f);
        Vector3 side = to - from * cos;
        if (side.magnitude < 1e-5f)
        {
            // Opposite directions turn through any perpendicular one.
            side = Cross(from, new Vector3(0, 1, 0));
            if (side.magnitude < 1e-5f)
                side = Cross(from, new Vector3(1, 0, 0));
        }
        float angle = MathF.Acos(cos) * t;
        Vector3 direction = from * MathF.Cos(angle) + side.normalized * MathF.Sin(angle);
        return direction * (lengthA + (lengthB - lengthA) * t);
    }

    public override string ToString()
    {
        return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
    }
}
