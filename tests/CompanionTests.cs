/*
 * Opens the companion screen of scene 2 and checks its GirlReset component: which Girl clone is
 * spawned under Girl_Model_List, which skill, dance, equip, buy and daily-reward objects are
 * active for unlocked, equipped and locked companions, which head icon frame holds the selection
 * sprite, and that the name field saves each edit. UnlockedGirlList and GirlIndex are saved with
 * ES3 before the screen opens to set up each case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CompanionTests : EngineTest
{
    GirlReset OpenScreen()
    {
        LoadScene(2);
        Frames(1);
        return Find<GirlReset>("GirlReset");
    }

    /// <summary>
    /// The selection sprite is on the Image of the head icon's parent, not of the icon.
    /// </summary>
    static Image IconFrame(GirlReset girls, int index)
    {
        return girls.girlHeadIcons[index].transform.parent.GetComponent<Image>();
    }

    [Fact]
    public void ScreenShowsTheChosenUnlockedCompanion()
    {
        GirlReset girls = OpenScreen();

        // With the default save, head icon 1 is white and icon 2 tinted; switching to 2 below
        // shows the locked view.
        Assert.Equal(Color.white, girls.girlHeadIcons[1].GetComponent<Image>().color);
        Assert.NotEqual(Color.white, girls.girlHeadIcons[2].GetComponent<Image>().color);
        Assert.Equal("Girl0(Clone)", girls.currentGirl.name);
        Assert.Same(GameObject.Find("Girl_Model_List").transform, girls.currentGirl.transform.parent);
        Assert.True(girls.girlSkills[0].activeSelf && girls.danceButton.activeSelf && girls.equipedInfo.activeSelf);
        Assert.False(girls.bugGirlButton.activeSelf || girls.dailyRewardsInfo.activeSelf);
        Assert.Same(girls.girlHeadIconSelectBg, IconFrame(girls, 0).sprite);
        Assert.Equal("GirlHead2", girls.GetGirlHead(2).name);
    }

    [Fact]
    public void WithNoneUnlockedTheQuestionMarkAndDailyRewardShow()
    {
        // An empty unlocked list locks even the chosen slot 0, so GirlWenHao is spawned in its
        // place.
        ES3.Save("UnlockedGirlList", new List<int>());
        GirlReset girls = OpenScreen();

        Assert.Equal("GirlWenHao(Clone)", girls.currentGirl.name);
        Assert.True(girls.lockedGirlSkills[0].activeSelf && girls.dailyRewardsInfo.activeSelf);
        Assert.Same(girls.girlHeadIconSelectBg, IconFrame(girls, 0).sprite);
    }

    [Fact]
    public void SwitchingShowsEquipEquippedBuyOrDailyReward()
    {
        ES3.Save("GirlIndex", 0);
        GirlReset girls = OpenScreen();

        girls.GirlSwitch(1);
        // Switching destroys the previous clone, so Find no longer returns it.
        Assert.Null(GameObject.Find("Girl0(Clone)"));
        Assert.Equal("Girl1(Clone)", girls.currentGirl.name);
        Assert.False(girls.girlSkills[0].activeSelf);
        Assert.True(girls.girlSkills[1].activeSelf && girls.danceButton.activeSelf && girls.equipGirlButton.activeSelf);
        Assert.False(girls.equipedInfo.activeSelf);
        Assert.Same(girls.girlHeadIconBg, IconFrame(girls, 0).sprite);
        Assert.Same(girls.girlHeadIconSelectBg, IconFrame(girls, 1).sprite);

        girls.GirlSwitch(0);
        Assert.True(girls.equipedInfo.activeSelf);
        Assert.False(girls.equipGirlButton.activeSelf);

        girls.GirlSwitch(2);
        Assert.Equal("GirlWenHao(Clone)", girls.currentGirl.name);
        Assert.False(girls.girlSkills[0].activeSelf);
        Assert.True(girls.lockedGirlSkills[2].activeSelf && girls.bugGirlButton.activeSelf);
        Assert.False(girls.dailyRewardsInfo.activeSelf || girls.danceButton.activeSelf || girls.equipedInfo.activeSelf);

        // Slot 0 locked since the screen opened: the daily reward takes the buy button's place.
        ES3.Save("UnlockedGirlList", new List<int> { 1 });
        girls.GirlSwitch(0);
        // Leaving slot 2 hides its locked skills and buy button.
        Assert.False(girls.lockedGirlSkills[2].activeSelf || girls.bugGirlButton.activeSelf);
        Assert.True(girls.lockedGirlSkills[0].activeSelf && girls.dailyRewardsInfo.activeSelf);
    }

    [Fact]
    public void DanceRespawnsTheModelAndSendsItTheDance()
    {
        GirlReset girls = OpenScreen();
        GameObject before = girls.currentGirl;

        girls.GirlDanceTrigger();

        // Object's overloaded == makes a destroyed clone equal null; the dance spawns a new Girl0
        // clone instead.
        Assert.True(before == null);
        Assert.Equal("Girl0(Clone)", girls.currentGirl.name);
        Assert.NotNull(GameObject.Find("Effect_DanceMusic(Clone)"));
        Assert.Contains("Girl0(Clone) FSM event GirlDance", Log);
    }

    [Fact]
    public void EachEditOfTheNameFieldSetsAndSavesTheName()
    {
        LoadScene(2);
        InputField field = Find<InputField>("NameInput");

        // Each assignment fires onValueChanged, so the later value is what Attributes and the
        // PlayerName save hold.
        field.text = "Al";
        field.text = "Alice";

        Assert.Equal("Alice", Find<Attributes>("PlayerAndEnemyAttributes").PlayerName);
        Assert.Equal("Alice", ES3.Load("PlayerName", ""));
    }
}
