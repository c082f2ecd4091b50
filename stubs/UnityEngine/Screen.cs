// Stand-in for Unity's Screen: the display options a game sets.
namespace UnityEngine;

public static class Screen
{
    public static bool fullScreen;
    public static ScreenOrientation orientation;
    public static bool autorotateToLandscapeLeft;
    public static bool autorotateToLandscapeRight;
    public static bool autorotateToPortrait;
    public static bool autorotateToPortraitUpsideDown;

    /// <summary>
    /// Seconds of idle before the screen dims, or a SleepTimeout constant.
    /// </summary>
    public static int sleepTimeout = SleepTimeout.SystemSetting;
}
