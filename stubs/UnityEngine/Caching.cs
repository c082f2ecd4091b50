// Stand-in for Unity's Caching: the cache is always ready.
namespace UnityEngine;

public static class Caching
{
    public static bool ready
    {
        get { return true; }
    }
}
