// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine;

/// <summary>
/// Only Round and Min exist here; Unity's Mathf has many more members.
/// </summary>
public static class Mathf
{
    public static float Round(float f)
    {
        return MathF.Round(f);
    }

    public static float Min(float a, float b)
    {
        return MathF.Min(a, b);
    }
}
