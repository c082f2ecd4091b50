// Stand-in for Unity's Compass.
namespace UnityEngine;

public class Compass
{
    public bool enabled;
}
