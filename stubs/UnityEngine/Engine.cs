// The engine's loop in the stand-in for Unity, for the host and the tests: frames, quit and reset.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static List<AsyncOperation> loads = new List<AsyncOperation>();

    /// <summary>
    /// The objects a scene's builder makes, woken only once it returns; null outside a builder.
    /// </summary>
    static List<GameObject> built;

    /// <summary>
    /// The engine clock in seconds, which WaitForSecondsRealtime waits on.
    /// </summary>
    internal static float time;
    internal static int frameCount;

    /// <summary>
    /// One frame: Start for new behaviours, Update, coroutines, then scene loads.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        frameCount++;
        Time.deltaTime = deltaTime;
        time += deltaTime;
        foreach (MonoBehaviour behaviour in Behaviours())
        {
            if (behaviour && !behaviour.started)
            {
                behaviour.started = true;
                if (behaviour.Send("Start") is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
        }
        foreach (MonoBehaviour behaviour in Behaviours())
            if (behaviour && behaviour.started)
                behaviour.Send("Update");
        foreach (Coroutine coroutine in coroutines.ToArray())
            if (coroutine.frame < frameCount && !coroutine.Step())
                coroutines.Remove(coroutine);
        foreach (AsyncOperation load in loads.ToArray())
            load.Advance();
    }

    public static void Quit()
    {
        foreach (MonoBehaviour behaviour in Behaviours())
            behaviour.Send("OnApplicationQuit");
    }

    /// <summary>
    /// Forgets every object, scene, clock and setting; the save and cache folders stay as set.
    /// </summary>
    public static void Reset()
    {
        foreach (GameObject gameObject in objects.ToArray())
            Object.Destroy(gameObject);
        coroutines.Clear();
        loads.Clear();
        built = null;
        SceneManager.buildScenes.Clear();
        time = 0;
        frameCount = 0;
        Time.deltaTime = 0;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.loadedLevel = 0;
        Screen.fullScreen = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = false;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Input.multiTouchEnabled = Input.compass.enabled = Input.gyro.enabled = Input.anyKey = false;
        Input.touchCount = 0;
    }

    internal static void Add(GameObject gameObject)
    {
        objects.Add(gameObject);
        built?.Add(gameObject);
    }

    /// <summary>
    /// Sends Awake to the behaviours of an active object and its children that have not woken.
    /// </summary>
    internal static void Wake(GameObject gameObject)
    {
        if (built != null || !gameObject || !gameObject.activeInHierarchy)
            return;
        foreach (Component component in gameObject.components.ToArray())
        {
            if (component is MonoBehaviour behaviour && behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
        }
        foreach (Transform child in gameObject.transform.children.ToArray())
            Wake(child.gameObject);
    }

    /// <summary>
    /// Destroys every object not kept by DontDestroyOnLoad, runs the scene's builder and wakes what
    /// it made, in the order made.
    /// </summary>
    internal static void LoadScene(int sceneBuildIndex)
    {
        foreach (GameObject gameObject in objects.ToArray())
            if (gameObject.transform.parent == null && !gameObject.keptOnLoad)
                Object.Destroy(gameObject);
        Application.loadedLevel = sceneBuildIndex;
        built = new List<GameObject>();
        SceneManager.buildScenes[sceneBuildIndex]();
        List<GameObject> made = built;
        built = null;
        foreach (GameObject gameObject in made)
            Wake(gameObject);
    }

    static List<MonoBehaviour> Behaviours()
    {
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject gameObject in objects)
            if (gameObject.activeInHierarchy)
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour && behaviour.awoken)
                        behaviours.Add(behaviour);
        return behaviours;
    }
}
