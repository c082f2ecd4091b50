// Stand-in for Unity's Time: the seconds the current frame covers, set by Engine.Frame.
namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
}
