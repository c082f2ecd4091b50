// Stand-in for Unity's Coroutine: a routine that yields null (next frame) or WaitForSecondsRealtime.
using System;
using System.Collections;

namespace UnityEngine;

public class Coroutine
{
    readonly MonoBehaviour owner;
    readonly IEnumerator routine;

    /// <summary>
    /// The frame this coroutine last ran in; it runs at most once a frame.
    /// </summary>
    internal int frame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    /// <summary>
    /// Runs to the next yield; false once the routine has ended or its owner is destroyed.
    /// </summary>
    internal bool Step()
    {
        if (!owner)
            return false;
        frame = Engine.frameCount;
        if (routine.Current is WaitForSecondsRealtime wait && Engine.time < wait.until)
            return true;
        try
        {
            return routine.MoveNext();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
    }
}
