// Stand-in for Unity's WaitForSecondsRealtime: resumes once the engine clock has run that long.
namespace UnityEngine;

public class WaitForSecondsRealtime
{
    internal readonly float until;

    public WaitForSecondsRealtime(float time)
    {
        until = Engine.time + time;
    }
}
