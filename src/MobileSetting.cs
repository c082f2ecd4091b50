/*
 * Applies screen and input options from the inspector in Awake, and controls screen sleep. Start
 * sets Screen.sleepTimeout from sleepType. Fixed modes are set once. Timed modes, meaning the
 * minute values and a Custom timeout above 60, keep the screen awake while a coroutine checks
 * every 30 real seconds. Once timer reaches the chosen time minus 60, sleep goes back to the
 * system setting. Update and the coroutine share timer: any key or touch resets it and keeps the
 * screen awake again. For Minute5, waitTime is 240, so the system setting returns after eight idle
 * checks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class MobileSetting : MonoBehaviour
{
    public bool isFullScreen = true;
    public ScreenOrientation screenOrientation = ScreenOrientation.AutoRotation;
    public enum SleepType
    {
        /// <summary>
        /// The two fixed modes use Unity's own SleepTimeout values; the minute modes hold seconds,
        /// so Minute2 is 120.
        /// </summary>
        SystemSetting = SleepTimeout.SystemSetting,
        NeverSleep = SleepTimeout.NeverSleep,
        Minute2 = 60 * 2,
        Minute5 = 60 * 5,
        Minute10 = 60 * 10,
        Minute15 = 60 * 15,
        Custom = -3
    }
    public SleepType sleepType = SleepType.SystemSetting;
    /// <summary>
    /// Seconds, used only when sleepType is Custom.
    /// </summary>
    public int sleepTimeout = 100;
    public bool autorotateToLandscapeLeft = false;
    public bool autorotateToLandscapeRight = false;
    public bool autorotateToPortrait = false;
    public bool autorotateToPortraitUpsideDown = false;
    public bool isMultiTouchEnabled = false;
    public bool compass = false;
    public bool gyro = false;
    float timer = 0;

    protected void Awake()
    {
        Screen.fullScreen = isFullScreen;
        Screen.orientation = screenOrientation;
        Screen.autorotateToLandscapeLeft = autorotateToLandscapeLeft;
        Screen.autorotateToLandscapeRight = autorotateToLandscapeRight;
        Screen.autorotateToPortrait = autorotateToPortrait;
        Screen.autorotateToPortraitUpsideDown = autorotateToPortraitUpsideDown;
        Input.multiTouchEnabled = isMultiTouchEnabled;
        Input.compass.enabled = compass;
        Input.gyro.enabled = gyro;
    }

    protected IEnumerator Start()
    {
        float waitTime = 0f;
        switch (sleepType)
        {
            case SleepType.Custom:
                // A Custom timeout of 60 or less, such as 45, uses the system setting and starts
                // no timer.
                if (sleepTimeout <= 60)
                {
                    Screen.sleepTimeout = SleepTimeout.SystemSetting;
                    break;
                }
                else
                {
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    // With the default 100, waitTime is 40, which is first reached at the
                    // 60-second check.
                    waitTime = sleepTimeout - 60;
                }
                break;
            case SleepType.NeverSleep:
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                break;
            case SleepType.SystemSetting:
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
                break;
            default:
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                // The enum value is the timeout in seconds, so Minute10 gives 600 - 60 = 540.
                waitTime = (int)sleepType - 60;
                break;
        }
        // Only the two fixed values have names in SleepType; other timeouts print as numbers.
        Debug.Log("sleepType:" + (SleepType)Screen.sleepTimeout);
        while (waitTime > 0)
        {
            // Because checks happen in 30-second steps, the switch happens at the first multiple
            // of 30 at or above waitTime.
            yield return new WaitForSecondsRealtime(30);
            timer += 30;
            if (timer >= waitTime)
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
                Debug.Log("start Set sleepTimeout " + (SleepType)Screen.sleepTimeout);
            }
        }
    }

    protected void Update()
    {
        // Only timed modes track input. Fixed modes, and a Custom timeout of 60 or less that Start
        // handed to the system setting, never change after Start.
        if (sleepType != SleepType.NeverSleep && sleepType != SleepType.SystemSetting && !(sleepType == SleepType.Custom && sleepTimeout <= 60))
        {
            if (Input.anyKey || Input.touchCount > 0)
            {
                // Resetting timer makes the coroutine count the full waitTime again from this
                // input.
                timer = 0;
                if (Screen.sleepTimeout != SleepTimeout.NeverSleep)
                {
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    Debug.Log("update Set sleepTimeout " + (SleepType)Screen.sleepTimeout);
                }
            }
        }
    }


}
