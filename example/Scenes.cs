// The build scenes, as the editor would have made them: each builder makes one scene's objects
// with their fields set. Models, icons and effects are blank placeholder objects.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Length of each per-companion array given to GirlReset. The loop below makes one model,
    /// skill, locked skill and head icon for each index from 0 to 2.
    /// </summary>
    const int Companions = 3;

    /// <summary>
    /// 0 start, 1 office, 2 lady and boss, 3 to 7 battle levels 1 to 5, 8 level select.
    /// </summary>
    public static void Register()
    {
        // A scene's position in this list is its build index, so LoadSceneAsync(n) runs the nth
        // builder. The five battle scenes share one builder, so their objects are alike and only
        // Application.loadedLevel tells them apart.
        SceneManager.buildScenes.AddRange(new Action[] { Start, AddLoadScenes, LadyAndBoss, Battle, Battle, Battle, Battle, Battle, AddLoadScenes });
    }

    static void Start()
    {
        GameObject analytics = new GameObject("AnalyzeManager");
        StubAnalyzer analyzer = analytics.AddComponent<StubAnalyzer>();
        // The analyzer is added to analyzers after AddComponent has returned. Inside a builder,
        // Engine.Wake does nothing, so AnalyzeManager's Awake only comes once this builder
        // returns, when the list already holds the analyzer.
        analytics.AddComponent<AnalyzeManager>().analyzers.Add(analyzer);

        GameObject ads = new GameObject("AdsManager");
        AdsManager manager = ads.AddComponent<AdsManager>();
        // The same deferred wake lets player and player.config be filled in here, after
        // AddComponent, before any of these components wakes.
        manager.player = ads.AddComponent<StubAdsPlayer>();
        manager.player.config = ads.AddComponent<AdsConfig>();

        new GameObject("IapConfig").AddComponent<IapConfig>();
        new GameObject("Http").AddComponent<Http>();
        new GameObject("MobileSetting").AddComponent<MobileSetting>().sleepType = MobileSetting.SleepType.Minute2;
        // Every builder ends here, so each scene gets its own LoadScenes object.
        AddLoadScenes();
    }

    static void LadyAndBoss()
    {
        new GameObject("PlayerAndEnemyAttributes").AddComponent<Attributes>();
        new GameObject("Girl_Model_List");
        // Prefabs are assets, not part of the scene: their holder is inactive.
        GameObject prefabs = Hidden("Prefabs");

        GirlReset girls = new GameObject("GirlReset").AddComponent<GirlReset>();
        // Indexes 0 and 1 are listed; index 2 is not.
        girls.UnlockedGirlList = new List<int> { 0, 1 };
        girls.girlHeadIconBg = new Sprite { name = "GirlHeadIconBg" };
        girls.girlHeadIconSelectBg = new Sprite { name = "GirlHeadIconSelectBg" };
        girls.girlModels = new GameObject[Companions];
        girls.girlSkills = new GameObject[Companions];
        girls.lockedGirlSkills = new GameObject[Companions];
        girls.girlHeadIcons = new GameObject[Companions];
        for (int i = 0; i < Companions; i++)
        {
            // The models are children of the inactive Prefabs holder. GameObject.Find does not see
            // them, and their PlayMakerFSM is not woken.
            girls.girlModels[i] = Child(prefabs, "Girl" + i);
            girls.girlModels[i].AddComponent<PlayMakerFSM>();
            // Skills and locked skills are top-level objects that are inactive from the start.
            girls.girlSkills[i] = Hidden("GirlSkill" + i);
            girls.lockedGirlSkills[i] = Hidden("LockedGirlSkill" + i);

            GameObject frame = new GameObject("GirlHeadFrame" + i);
            frame.AddComponent<Image>().sprite = girls.girlHeadIconBg;
            girls.girlHeadIcons[i] = new GameObject("GirlHead" + i);
            girls.girlHeadIcons[i].transform.SetParent(frame.transform);
            // Each icon is a child of a frame whose Image shows the shared background sprite. The
            // icon has its own sprite and a colour of (0.5, 0.5, 0.5, 1).
            Image icon = girls.girlHeadIcons[i].AddComponent<Image>();
            icon.color = new Color(0.5f, 0.5f, 0.5f, 1);
            icon.sprite = new Sprite { name = "GirlHead" + i };
        }
        girls.girlWenHao = Child(prefabs, "GirlWenHao");
        girls.Effect_DanceMusic = Child(prefabs, "Effect_DanceMusic");
        girls.danceButton = Hidden("DanceButton");
        girls.bugGirlButton = Hidden("BuyGirlButton");
        girls.equipGirlButton = Hidden("EquipGirlButton");
        girls.equipedInfo = Hidden("EquipedInfo");
        girls.dailyRewardsInfo = Hidden("DailyRewardsInfo");

        GameObject nameInput = new GameObject("NameInput");
        nameInput.AddComponent<InputField>();
        nameInput.AddComponent<PN_InputFieldManager>();
        AddLoadScenes();
    }

    /// <summary>
    /// A missile at z = 0 aims at EnemyPos, and on level 5 at PlayerPos.
    /// </summary>
    static void Battle()
    {
        // GlobalVariables is one static instance that persists across loads, and each battle load
        // sets these again. PlayerPos is 0.5 off EnemyPos on x, and both are 3 along z.
        FsmVariables.GlobalVariables.GetFsmVector3("PlayerPos").Value = new Vector3(0.5f, 0, 3);
        FsmVariables.GlobalVariables.GetFsmVector3("EnemyPos").Value = new Vector3(0, 0, 3);
        new GameObject("Missile").AddComponent<Missile_Bomb_Move>();
        AddLoadScenes();
    }

    static void AddLoadScenes()
    {
        // LoadingPanel is inactive and a child of LoadScenes, so the SizeBar beneath it is not
        // woken until the panel is activated.
        LoadScenes loadScenes = new GameObject("LoadScenes").AddComponent<LoadScenes>();
        loadScenes.loadingPanel = Hidden("LoadingPanel");
        loadScenes.loadingPanel.transform.SetParent(loadScenes.transform);
        loadScenes.loadingBar = Child(loadScenes.loadingPanel, "SizeBar").AddComponent<SizeBar>();
        loadScenes.levelsConfig = new ChapterConfig();
        // Levels 1 to 5 get counts of 0, 0, 1, 1 and 2. For example, GetLevelConfig(3) reads
        // levels[2], giving 1.
        foreach (int bosses in new[] { 0, 0, 1, 1, 2 })
            loadScenes.levelsConfig.levels.Add(new LevelConfig { unlockCondBosses = bosses });
    }

    /// <summary>
    /// The returned object is inactive at once, so Find misses it and its behaviours stay asleep
    /// until SetActive(true).
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// The child keeps its own activeSelf, but it counts as active only while the holder is active.
    /// </summary>
    static GameObject Child(GameObject holder, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(holder.transform);
        return child;
    }
}
