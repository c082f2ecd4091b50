/*
 * Exercises the scene loader: starting the game behind a loading panel, loading levels by number,
 * next and retry, handing a held async load to a caller, and switching to side scenes and back. It
 * also checks the saved LevelNum, which only rises and ignores the level-select scene. Per-level
 * states only move up and unlock the next level according to the chapter config. In the assertions
 * the first level is build index 3, the office is 1, the lady-and-boss scene is 2 and level select
 * is 8.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void GameStartShowsThePanelAndFillsTheBarBeforeTheFirstLevelActivates()
    {
        LoadScene(0);
        LoadScenes start = Find<LoadScenes>("LoadScenes");

        start.GameStart();
        Assert.True(start.loadingPanel.activeSelf);
        // At this point the bar reads 0.8 while scene 0 is still active. A further 0.15 lets the
        // first level, scene 3, activate with the bar at 1.
        Frames(4);
        Engine.Frame(0.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0.8f, start.loadingBar.progress, 4);
        Engine.Frame(0.15f);

        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(1f, start.loadingBar.progress);
    }

    [Fact]
    public void LevelsLoadByNumberNextAndRetry()
    {
        LoadScene(0);
        Find<LoadScenes>("LoadScenes").LoadLevel(2);
        Frames(30);
        // LoadLevel(2) lands on build index 4, and LoadNextLevel then lands on 5.
        Assert.Equal(4, Application.loadedLevel);

        Find<LoadScenes>("LoadScenes").LoadNextLevel();
        Frames(30);
        Assert.Equal(5, Application.loadedLevel);

        LoadScenes before = Find<LoadScenes>("LoadScenes");
        before.RetryLevel();
        Frames(30);
        Assert.Equal(5, Application.loadedLevel);
        // Retry reloads the same index, so the loader found afterwards is a new instance.
        Assert.NotSame(before, Find<LoadScenes>("LoadScenes"));
    }

    [Fact]
    public void InitSceneLoadsTheSavedLevelAndLetsItsCallerActivate()
    {
        ES3.Save("LevelNum", 5);
        LoadScene(0);
        List<float> progress = new List<float>();
        AsyncOperation held = null;

        // The first callback receives the async operation and the second receives each reported
        // progress value; activation is left to the caller.
        Find<LoadScenes>("LoadScenes").InitScene(load => held = load, progress.Add);
        Frames(30);
        Assert.Equal(0, Application.loadedLevel);
        // Reported progress ends at 1 while the operation itself waits at 0.9, as Unity does until
        // allowSceneActivation is set.
        Assert.Equal(1f, progress[progress.Count - 1]);
        Assert.Equal(0.9f, held.progress);

        held.allowSceneActivation = true;
        Frames(1);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void LevelNumOnlyMovesForwardAndSkipsTheLevelSelectScene()
    {
        LoadScene(0);
        // Loading scene 0 leaves LevelNum at 3, with only the first level unlocked.
        Assert.Equal(3, ES3.Load("LevelNum", 0));
        Assert.Equal(LevelState.Unlocked, Find<LoadScenes>("LoadScenes").GetLevelStates(0));
        Assert.Equal(LevelState.Locked, Find<LoadScenes>("LoadScenes").GetLevelStates(1));

        LoadScene(5);
        Assert.Equal(5, ES3.Load("LevelNum", 0));
        // Going back to 4, or on to the select scene 8, leaves the saved 5 in place.
        LoadScene(4);
        Assert.Equal(5, ES3.Load("LevelNum", 0));
        LoadScene(8);
        Assert.Equal(5, ES3.Load("LevelNum", 0));
    }

    [Fact]
    public void StatesOnlyRiseAndTheNextLevelUnlocksByTheChapterConfig()
    {
        LoadScene(3);
        LoadScenes level = Find<LoadScenes>("LoadScenes");
        level.ChangeSceneStates_Played();
        Assert.Equal(LevelState.Played, level.GetLevelStates(0));
        level.ChangeSceneStates_Passed();
        Assert.Equal(LevelState.Passed, level.GetLevelStates(0));
        Assert.Equal(LevelState.Unlocked, level.GetLevelStates(1));
        // Played after Passed does not lower the state.
        level.ChangeSceneStates_Played();
        Assert.Equal(LevelState.Passed, level.GetLevelStates(0));

        // Level 3 needs one cleared level.
        LoadScene(4);
        level = Find<LoadScenes>("LoadScenes");
        level.ChangeSceneStates_Passed();
        Assert.Equal(LevelState.Locked, level.GetLevelStates(2));
        level.ChangeSceneStates_Cleared();
        Assert.Equal(LevelState.Cleared, level.GetLevelStates(1));
        Assert.Equal(LevelState.Unlocked, level.GetLevelStates(2));
        Assert.Equal(1, level.GetClearedLevelNum());
    }

    [Fact]
    public void SideScenesSendFirstAndEveryClickAndReturnToTheSavedLevel()
    {
        LoadScene(0);
        // The analyzer is taken from scene 0 and kept across the later loads, so its event list
        // builds up over the whole test.
        StubAnalyzer analyzer = Find<StubAnalyzer>("AnalyzeManager");
        LoadScene(5);

        Find<LoadScenes>("LoadScenes").SwitchToOfficeScene();
        Frames(30);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(5, Find<LoadScenes>("LoadScenes").currentLevel);
        // Loading with a default of 1 shows that entering the office wrote the key as 0.
        Assert.Equal(0, ES3.Load("EnterOfficeScene", 1));
        Find<LoadScenes>("LoadScenes").OfficeSceneReturnToBattleScene();
        Frames(30);
        Assert.Equal(5, Application.loadedLevel);
        Find<LoadScenes>("LoadScenes").SwitchToOfficeScene();
        Frames(30);
        // The first office visit sends both a first-time event and a plain click event; the second
        // visit sends only the plain one.
        Assert.Equal(new[] { "OnBtnFirstTime(OfficeBtn)", "OnBtn(OfficeBtn)", "OnBtn(OfficeBtn)" }, analyzer.events.FindAll(e => e.Contains("Btn")));

        Find<LoadScenes>("LoadScenes").SwitchToLadyAndBossScene();
        Frames(30);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(5, Find<LoadScenes>("LoadScenes").currentLevel);
        Assert.Contains("OnBtnFirstTime(SecretaryBtn)", analyzer.events);
        Find<LoadScenes>("LoadScenes").LadySceneReturnToBattleScene();
        Frames(30);
        Assert.Equal(5, Application.loadedLevel);

        Find<LoadScenes>("LoadScenes").SwitchToSelectLevelScene();
        Frames(30);
        Assert.Equal(8, Application.loadedLevel);
        // The select-scene flag is 1 while in that scene and is written back to 0 on return.
        Assert.Equal(1, ES3.Load("EnterSelectLevelScene", 0));
        Find<LoadScenes>("LoadScenes").SelectSceneReturnToBattleScene();
        Frames(30);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0, ES3.Load("EnterSelectLevelScene", 1));
    }

    [Fact]
    public void SideScenesOpenWithNoAnalytics()
    {
        // With no analytics instance, switching must still complete.
        AnalyzeManager.inst = null;
        LoadScene(5);
        Find<LoadScenes>("LoadScenes").SwitchToLadyAndBossScene();
        Frames(30);
        Assert.Equal(2, Application.loadedLevel);
    }
}
