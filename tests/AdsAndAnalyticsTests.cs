/*
 * Drives the analytics and ad managers of scene 0 and reads what a StubAnalyzer recorded. The one
 * AnalyzeManager must outlive scene loads and report calls in order, and a throwing analyzer is
 * only logged on OnCompleted but escapes OnBegin. Ads give finish, click and analytics callbacks
 * through a StubAdsPlayer, are ready a frame after the first request, and on WebGL reward at once.
 */
using System;
using UnityEngine;
using Xunit;

public class AdsAndAnalyticsTests : EngineTest
{
    /// <summary>
    /// An analyzer whose service fails on mission events.
    /// </summary>
    class FailingAnalyzer : Analyzer
    {
        /// <summary>
        /// Both overrides throw, so the test can tell which manager calls catch an analyzer's
        /// failure.
        /// </summary>
        public override void OnBegin(string missionId)
        {
            throw new InvalidOperationException("service down");
        }

        public override void OnCompleted(string missionId)
        {
            throw new InvalidOperationException("service down");
        }
    }

    /// <summary>
    /// One frame after the load lets the scene's objects start before the analyzer is read.
    /// </summary>
    StubAnalyzer Start()
    {
        LoadScene(0);
        Frames(1);
        return Find<StubAnalyzer>("AnalyzeManager");
    }

    [Fact]
    public void OneManagerSurvivesSceneLoadsAndReportsToItsAnalyzersUntilQuit()
    {
        StubAnalyzer analyzer = Start();
        AnalyzeManager first = AnalyzeManager.inst;
        Assert.Equal("Init()", analyzer.events[0]);

        LoadScene(1);
        LoadScene(0);
        Frames(1);
        // Assert.Same proves the reload of scene 0 did not replace the manager, and Assert.True
        // uses Object's bool, so it was not destroyed either.
        Assert.Same(first, AnalyzeManager.inst);
        Assert.True(first);

        first.OnBtnClicked("Play");
        first.OnBtnFirstClicked("Play");
        // A one-argument OnEvent is recorded with an empty second value, hence "OnEvent(Opened,
        // )".
        first.OnEvent("Opened");
        Engine.Quit();
        Assert.Equal(new[] { "Init()", "OnBtn(Play)", "OnBtnFirstTime(Play)", "OnEvent(Opened, )", "OnQuit()" }, analyzer.events);
    }

    [Fact]
    public void OnlyOnCompletedGoesOnPastAFailingAnalyzer()
    {
        StubAnalyzer before = Start();
        // The failing analyzer goes between before and after in the list, so after shows whether a
        // call got past it.
        StubAnalyzer after = before.gameObject.AddComponent<StubAnalyzer>();
        AnalyzeManager.inst.analyzers.Add(before.gameObject.AddComponent<FailingAnalyzer>());
        AnalyzeManager.inst.analyzers.Add(after);

        AnalyzeManager.inst.OnCompleted("m1");
        Assert.Contains("OnCompleted(m1)", after.events);
        Assert.Contains("Error: service down", Log);

        // OnBegin lets the exception out: before, ahead in the list, got m2 and after did not.
        Assert.Throws<InvalidOperationException>(() => AnalyzeManager.inst.OnBegin("m2"));
        Assert.Contains("OnBegin(m2)", before.events);
        Assert.DoesNotContain("OnBegin(m2)", after.events);
    }

    [Fact]
    public void LoadedAdPlaysWithFinishAndClickCallbacksAndAnalytics()
    {
        StubAnalyzer analyzer = Start();
        int finished = 0;
        int clicked = 0;

        AdsManager.inst.PlayAds(AdsPos.FreeCoin, () => finished++, () => clicked++);
        Find<StubAdsPlayer>("AdsManager").Click(AdsPos.FreeCoin);

        Assert.Equal(1, finished);
        Assert.Equal(1, clicked);
        // Order matters: OnAdComplete is recorded ahead of OnAdPlay, and the click comes last.
        Assert.Equal(new[] { "Init()", "OnAdComplete(FreeCoin)", "OnAdPlay(FreeCoin)", "OnAdClicked(FreeCoin)" }, analyzer.events);
    }

    [Fact]
    public void PlayerKnowsTheConfiguredIdsTypesAndPositions()
    {
        Start();
        StubAdsPlayer player = Find<StubAdsPlayer>("AdsManager");

        Assert.Equal("YOUR_AD_UNIT_ID", player.GetId(AdsPos.Trial));
        Assert.Equal(AdsType.RewardedVideo, player.GetType(AdsPos.Trial));
        // Trial's own id maps back to FreeChest, so GetPos does not give Trial for it.
        Assert.Equal(AdsPos.FreeChest, player.GetPos("YOUR_AD_UNIT_ID"));
    }

    [Fact]
    public void AnAdIsNotReadyUntilTheNextFrameAndTheLatestCallerIsNotified()
    {
        Start();
        int noAds = 0;
        int firstClicks = 0;
        int secondClicks = 0;

        AdsManager.inst.PlayAds(AdsPos.Revive, null, () => firstClicks++);
        // Both calls come before the ad is ready; only this one passes onNoAds, so noAds counts
        // one.
        AdsManager.inst.PlayAds(AdsPos.Revive, onNoAds: () => noAds++);
        Assert.Equal(1, noAds);
        Assert.Contains("Error: Ads is not ready!", Log);

        Frames(1);
        Assert.True(AdsManager.inst.IsAdsReady(AdsPos.Revive));
        AdsManager.inst.PlayAds(AdsPos.Revive, null, () => secondClicks++);
        Find<StubAdsPlayer>("AdsManager").Click(AdsPos.Revive);
        // A later PlayAds replaces the earlier click callback, so the first caller hears nothing.
        Assert.Equal(0, firstClicks);
        Assert.Equal(1, secondClicks);
    }

    [Fact]
    public void OnWebGLTheRewardComesAtOnceWithNoAnalytics()
    {
        StubAnalyzer analyzer = Start();
        // Set after the scene started, so the platform is checked when PlayAds runs.
        Application.platform = RuntimePlatform.WebGLPlayer;
        int finished = 0;

        AdsManager.inst.PlayAds(AdsPos.DoubleReward, () => finished++);

        Assert.Equal(1, finished);
        // Only Init(): on WebGL no ad play or completion is reported.
        Assert.Equal(new[] { "Init()" }, analyzer.events);
    }
}
