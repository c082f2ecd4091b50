// Stand-in for Unity's Input: the host sets anyKey and touchCount to press a key or touch.
namespace UnityEngine;

public static class Input
{
    public static bool multiTouchEnabled;
    public static Compass compass = new Compass();
    public static Gyroscope gyro = new Gyroscope();
    public static bool anyKey;
    public static int touchCount;
}
