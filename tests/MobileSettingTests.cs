/*
 * Checks that the mobile settings component applies screen and input options when it wakes and
 * keeps Screen.sleepTimeout in step with its sleep type. The Setting helper builds the component
 * on an inactive object, so the test's field values are in place before Awake runs on activation.
 * In timed mode the screen stays awake until an idle wait passes with no input and then falls back
 * to the system setting. A key or touch restores NeverSleep and starts the wait again.
 */
using System;
using UnityEngine;
using Xunit;

public class MobileSettingTests : EngineTest
{
    static MobileSetting Setting(Action<MobileSetting> configure)
    {
        GameObject holder = new GameObject("Settings");
        // Unity defers Awake on an inactive object, so configure must run before SetActive(true)
        // for Awake to see the values.
        holder.SetActive(false);
        MobileSetting setting = holder.AddComponent<MobileSetting>();
        configure(setting);
        holder.SetActive(true);
        return setting;
    }

    [Fact]
    public void TimedModeHandsTheScreenBackAfterTheIdleWaitAndInputWakesIt()
    {
        LoadScene(0);
        Frames(1);
        Assert.True(Screen.fullScreen);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // Scene 0's settings are expected to keep NeverSleep through the first 30 and to give the
        // screen back only after the second 30.
        Engine.Frame(30);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Engine.Frame(30);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

        // Input is held for one frame only, which restarts the wait, so another full 60 must pass
        // before SystemSetting returns.
        Input.anyKey = true;
        Engine.Frame(1);
        Input.anyKey = false;
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Engine.Frame(30);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Engine.Frame(30);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }

    [Fact]
    public void AwakeAppliesScreenAndInputOptions()
    {
        Setting(setting =>
        {
            setting.autorotateToPortrait = setting.autorotateToLandscapeRight = true;
            setting.isMultiTouchEnabled = setting.compass = setting.gyro = true;
        });

        Assert.True(Screen.fullScreen && Screen.autorotateToPortrait && Screen.autorotateToLandscapeRight);
        Assert.False(Screen.autorotateToPortraitUpsideDown || Screen.autorotateToLandscapeLeft);
        Assert.True(Input.multiTouchEnabled && Input.compass.enabled && Input.gyro.enabled);
    }

    /// <summary>
    /// Custom with 60 expects SystemSetting from the first frame. Custom with 100 starts at
    /// NeverSleep, has released it after the 61 elapsed here, and gets it back on a touch. The
    /// fixed types hold their value throughout.
    /// </summary>
    [Theory]
    [InlineData(MobileSetting.SleepType.SystemSetting, 100, SleepTimeout.SystemSetting, SleepTimeout.SystemSetting, SleepTimeout.SystemSetting)]
    [InlineData(MobileSetting.SleepType.NeverSleep, 100, SleepTimeout.NeverSleep, SleepTimeout.NeverSleep, SleepTimeout.NeverSleep)]
    [InlineData(MobileSetting.SleepType.Custom, 60, SleepTimeout.SystemSetting, SleepTimeout.SystemSetting, SleepTimeout.SystemSetting)]
    [InlineData(MobileSetting.SleepType.Custom, 100, SleepTimeout.NeverSleep, SleepTimeout.SystemSetting, SleepTimeout.NeverSleep)]
    public void StartSetsTheSleepTimeoutForEachType(MobileSetting.SleepType type, int timeout, int atStart, int afterAMinute, int afterInput)
    {
        Setting(setting =>
        {
            setting.sleepType = type;
            setting.sleepTimeout = timeout;
        });

        Engine.Frame(1);
        Assert.Equal(atStart, Screen.sleepTimeout);
        Engine.Frame(30);
        Engine.Frame(30);
        Assert.Equal(afterAMinute, Screen.sleepTimeout);

        // A touch count of one counts as input here, just as anyKey does in the timed test.
        Input.touchCount = 1;
        Engine.Frame(1);
        Assert.Equal(afterInput, Screen.sleepTimeout);
    }

    [Fact]
    public void FixedModesIgnoreInput()
    {
        Setting(setting => setting.sleepType = MobileSetting.SleepType.SystemSetting);
        // Input during the first frames must not override SystemSetting in a fixed mode.
        Input.anyKey = true;

        Frames(2);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }
}
