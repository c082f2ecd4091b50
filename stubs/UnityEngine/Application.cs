// Stand-in for Unity's Application: the platform and folders are set by the host, the loaded level
// by the engine.
using System.IO;

namespace UnityEngine;

public static class Application
{
    public static RuntimePlatform platform;
    public static string temporaryCachePath = Path.Combine(Path.GetTempPath(), "Game", "Cache");
    public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Game", "Persistent");

    /// <summary>
    /// The build index of the loaded scene.
    /// </summary>
    public static int loadedLevel { get; internal set; }
}
