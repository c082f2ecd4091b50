// Stand-in for Unity's AsyncOperation of a scene load: progress climbs over a few frames to 0.9,
// then the scene activates once allowSceneActivation is true.
using System;

namespace UnityEngine;

public class AsyncOperation
{
    readonly int sceneBuildIndex;

    public bool allowSceneActivation = true;

    internal AsyncOperation(int sceneBuildIndex)
    {
        this.sceneBuildIndex = sceneBuildIndex;
    }

    public float progress { get; private set; }

    public bool isDone { get; private set; }

    internal void Advance()
    {
        if (progress < 0.9f)
        {
            progress = Math.Min(0.9f, progress + 0.3f);
            return;
        }
        if (!allowSceneActivation)
            return;
        Engine.loads.Remove(this);
        Engine.LoadScene(sceneBuildIndex);
        progress = 1f;
        isDone = true;
    }
}
