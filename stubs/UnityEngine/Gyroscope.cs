// Stand-in for Unity's Gyroscope.
namespace UnityEngine;

public class Gyroscope
{
    public bool enabled;
}
