// Stand-in for Unity's SceneManager: a scene is a builder in buildScenes, its index the build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>
    /// Set by the host: each builder makes its scene's objects.
    /// </summary>
    public static List<Action> buildScenes = new List<Action>();

    public static int sceneCountInBuildSettings
    {
        get { return buildScenes.Count; }
    }

    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
    {
        AsyncOperation load = new AsyncOperation(sceneBuildIndex);
        Engine.loads.Add(load);
        return load;
    }
}
