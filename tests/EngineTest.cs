using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the start's build scenes and its own save and cache folders,
/// and reads what the game logs.
/// </summary>
public abstract class EngineTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly string folder = Directory.CreateTempSubdirectory("game-tests-").FullName;

    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(folder, "Persistent");
        Application.temporaryCachePath = Path.Combine(folder, "Cache");
        Console.SetOut(log);
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected static void Frames(int count, float deltaTime = 1f / 60)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(deltaTime);
    }

    /// <summary>
    /// Runs frames (and lets other threads work) until the condition holds, for 10 s at most.
    /// </summary>
    protected static void FramesUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Frame(1f / 60);
            Thread.Sleep(10);
        }
    }

    protected static void LoadScene(int index)
    {
        AsyncOperation load = SceneManager.LoadSceneAsync(index);
        while (!load.isDone)
            Engine.Frame(1f / 60);
    }

    protected static T Find<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
