/*
 * Handles scene navigation and level progress. GameStart and LoadLevel place the first battle
 * level at build index 3, the two side scenes load at indices 1 and 2, and level select is the
 * last index. Awake works out the current level and keeps the highest reached battle index in
 * "LevelNum". Saved flags, set before a side scene loads, make Awake there keep LevelNum instead
 * of the side scene's own index. Every move goes through the LoadingScene coroutine, which shows
 * the panel and bar and holds activation until loading reaches 0.9. It then activates the scene or
 * hands the operation to a caller. The ChangeSceneStates_ methods raise the saved per-level states
 * and unlock the next level once enough levels count as cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenes : MonoBehaviour
{
    public int LevelNum;
    public int currentLevel;
    public int EnterOfficeScene;
    public int EnterLadyAndBossScene;
    public GameObject loadingPanel;
    public SizeBar loadingBar;
    public int EnterSelectLevelScene;

    public ChapterConfig levelsConfig;


    int maxSceneLevel;
    public LevelStates levelStates;

    private void Awake()
    {

        // A fresh save starts at build index 3, the scene GameStart loads and the one that
        // levelStates entry 0 stands for.
        if (!ES3.KeyExists("LevelNum"))
        {
            ES3.Save<int>("LevelNum", 3);
        }

        InitLevelStates();

        LevelNum = ES3.Load("LevelNum", LevelNum);

        if (!ES3.KeyExists("EnterOfficeScene"))
        {
            ES3.Save<int>("EnterOfficeScene", 0);
        }

        EnterOfficeScene = ES3.Load("EnterOfficeScene", EnterOfficeScene);

        // Flag 0 means the scene was loaded without SwitchToOfficeScene, so its own build index is
        // the level. A set flag keeps the saved LevelNum instead of index 1 and clears the flag at
        // once.
        if (EnterOfficeScene == 0)
        {
            currentLevel = Application.loadedLevel;
        }
        else
        {
            currentLevel = LevelNum;
            ES3.Save<int>("EnterOfficeScene", 0);
            EnterOfficeScene = ES3.Load("EnterOfficeScene", EnterOfficeScene);
        }


        if (!ES3.KeyExists("EnterLadyAndBossScene"))
        {
            ES3.Save<int>("EnterLadyAndBossScene", 0);
        }

        EnterLadyAndBossScene = ES3.Load("EnterLadyAndBossScene", EnterLadyAndBossScene);

        // The same check for the other side scene. With its flag clear, currentLevel stays as the
        // office check left it.
        if (EnterLadyAndBossScene != 0)
        {
            currentLevel = LevelNum;
            ES3.Save<int>("EnterLadyAndBossScene", 0);
            EnterLadyAndBossScene = ES3.Load("EnterLadyAndBossScene", EnterLadyAndBossScene);
        }

        maxSceneLevel = SceneManager.sceneCountInBuildSettings;

        // LevelNum only moves forward and is never set to the last build index. Example: with
        // LevelNum 5, loading scene 6 saves 6, while replaying scene 4 leaves 5.
        if (LevelNum <= currentLevel && currentLevel != (maxSceneLevel - 1))
        {
            ES3.Save<int>("LevelNum", currentLevel);
            LevelNum = ES3.Load("LevelNum", LevelNum);
        }
        else
        {
            ES3.Save<int>("LevelNum", LevelNum);
            LevelNum = ES3.Load("LevelNum", LevelNum);


        }

        Debug.Log("currentLevel" + currentLevel);
        Debug.Log("LevelNum" + LevelNum);


    }

    public void InitScene(System.Action<AsyncOperation> onLoaded = null, System.Action<float> onLoading = null)
    {


        // Loads the saved LevelNum and forwards both callbacks, so a caller passing onLoaded
        // decides when the scene activates.
        StartCoroutine(LoadingScene(LevelNum, onLoaded, onLoading));

    }
    public void GameStart()
    {
        StartCoroutine(LoadingScene(3));
    }

    public void LoadLevel(int level)
    {

        // Offsets by 2, so level 1 is build index 3.
        StartCoroutine(LoadingScene(level + 2));

    }

    public void LoadNextLevel()
    {

        currentLevel = Application.loadedLevel;

        StartCoroutine(LoadingScene(currentLevel + 1));

    }

    public void RetryLevel()
    {
        currentLevel = Application.loadedLevel;
        StartCoroutine(LoadingScene(currentLevel));

    }

    public void SwitchToOfficeScene()
    {
        ES3.Save<int>("EnterOfficeScene", 1);
        EnterOfficeScene = ES3.Load("EnterOfficeScene", EnterOfficeScene);

        // Counts office visits in storage; only the first visit reports OnBtnFirstClicked.
        ES3.Save<int>("EnterOfficeTime", ES3.Load<int>("EnterOfficeTime", 0) + 1);
        if (ES3.Load<int>("EnterOfficeTime", 0) == 1)
        {
            // The analytics calls are wrapped so that an exception from AnalyzeManager cannot stop
            // the scene load below.
            try
            {
                AnalyzeManager.inst.OnBtnFirstClicked("OfficeBtn");
            }
            catch (System.Exception e)
            {
                
            }
            
        }
        try
        {
            AnalyzeManager.inst.OnBtnClicked("OfficeBtn");
        }
        catch (System.Exception e)
        {
           
        }
       

        StartCoroutine(LoadingScene(1));
        
        

        Debug.Log("EnterOfficeScene" + EnterOfficeScene);
    }

    public void SwitchToLadyAndBossScene()
    {
        ES3.Save<int>("EnterLadyAndBossScene", 1);
        EnterLadyAndBossScene = ES3.Load("EnterLadyAndBossScene", EnterLadyAndBossScene);

        ES3.Save<int>("EnterSecretaryTime", ES3.Load<int>("EnterSecretaryTime", 0) + 1);
        if (ES3.Load<int>("EnterSecretaryTime", 0) == 1)
        {
            try
            {
                AnalyzeManager.inst.OnBtnFirstClicked("SecretaryBtn");
            }
            catch (System.Exception e)
            {

            }
        }
        try
        {
            AnalyzeManager.inst.OnBtnClicked("SecretaryBtn");
        }
        catch (System.Exception e)
        {

        }
        StartCoroutine(LoadingScene(2));

        
        

        Debug.Log("EnterLadyAndBossScene" + EnterLadyAndBossScene);
    }

    public void OfficeSceneReturnToBattleScene()
    {
        // The flag is cleared in this same call. Activation is held back and happens in a later
        // frame, so the battle scene's Awake reads 0 and uses its own build index.
        StartCoroutine(LoadingScene(LevelNum));

        ES3.Save<int>("EnterOfficeScene", 0);
        EnterOfficeScene = ES3.Load("EnterOfficeScene", EnterOfficeScene);

        

        Debug.Log("currentLevel" + currentLevel);
    }
    public void LadySceneReturnToBattleScene()
    {
        StartCoroutine(LoadingScene(LevelNum));

        ES3.Save<int>("EnterLadyAndBossScene", 0);
        EnterLadyAndBossScene = ES3.Load("EnterLadyAndBossScene", EnterLadyAndBossScene);

        

        Debug.Log("currentLevel" + currentLevel);
    }

    public void SelectSceneReturnToBattleScene()
    {
        StartCoroutine(LoadingScene(LevelNum));

        ES3.Save<int>("EnterSelectLevelScene", 0);
        EnterSelectLevelScene = ES3.Load("EnterSelectLevelScene", EnterSelectLevelScene);

        

        Debug.Log("currentLevel" + currentLevel);
    }

    IEnumerator LoadingScene(int sceneId, System.Action<AsyncOperation> onLoaded = null, System.Action<float> onLoading = null)
    {
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }

        if (loadingBar != null)
        {
            loadingBar.SetProgress(0f);
        }

        AsyncOperation loading = SceneManager.LoadSceneAsync(sceneId);

        // With activation held back, Unity stops progress at 0.9 until allowSceneActivation is
        // set, which is why the loop waits for 0.9 and not 1.
        loading.allowSceneActivation = false;

        while (loading.progress < 0.9f)
        {
            if (loadingBar != null)
            {
                loadingBar.SetProgress(loading.progress);
            }
            onLoading?.Invoke(loading.progress);
            yield return null;
        }
        onLoading?.Invoke(1f);


        if (loadingBar != null)
        {
            // With a bar present, activation waits until its animated fill to 1 finishes.
            loadingBar.CrossToProgress(1f, 0.2f, () =>
            {
                if (onLoaded == null)
                {
                    loading.allowSceneActivation = true;
                }
                else
                {
                    // A caller given the operation must set allowSceneActivation itself. Until it
                    // does, isDone stays false and the panel stays open.
                    onLoaded(loading);
                }
            });
        }
        else
        {
            if (onLoaded == null)
            {
                loading.allowSceneActivation = true;
            }
            else
            {
                onLoaded(loading);
            }
        }



        while (!loading.isDone)
        {
            yield return null;

        }

        if (loadingPanel != null)
        {
            loadingPanel.SetActive(false);
        }
        Debug.Log("Loading end");
    }

    public void SwitchToSelectLevelScene()
    {
        ES3.Save<int>("EnterSelectLevelScene", 1);
        EnterSelectLevelScene = ES3.Load("EnterSelectLevelScene", EnterSelectLevelScene);

        // The last build index is the level-select scene.
        StartCoroutine(LoadingScene(maxSceneLevel - 1));
    }

    public void ChangeSceneStates_Played()
    {

        InitLevelStates();

        // levelStates entry 0 belongs to build index 3. Example: scene 5 uses entry 2; if the list
        // holds only 2 entries, the state is appended instead.
        if (levelStates.levels.Count > currentLevel - 3)
        {
            // Only raises the entry: a value already at or above Played in the enum's order is
            // kept.
            if (levelStates.levels[currentLevel - 3] < LevelState.Played)
            {
                levelStates.levels[currentLevel - 3] = LevelState.Played;
            }
        }
        else
        {
            levelStates.levels.Add(LevelState.Played);
        }


        ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));
    }

    public void InitLevelStates()
    {
        if (ES3.KeyExists("LevelStates"))
        {
            // Each call replaces levelStates with the stored copy, discarding any unsaved
            // in-memory change.
            levelStates = JsonUtility.FromJson<LevelStates>(ES3.LoadString("LevelStates"));
        }
        else
        {
            levelStates = new LevelStates();
            levelStates.levels = new List<LevelState>();
            // A new save starts with one Unlocked entry, for build index 3.
            levelStates.levels.Add(LevelState.Unlocked);


            ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));
        }
    }

    public LevelState GetLevelStates(int index)
    {
        return levelStates.GetLevelState(index);
    }

    public void ChangeSceneStates_Passed()
    {
        InitLevelStates();

        if (levelStates.levels.Count > currentLevel - 3)
        {
            if (levelStates.levels[currentLevel - 3] < LevelState.Passed)
            {
                levelStates.levels[currentLevel - 3] = LevelState.Passed;
            }
        }
        else
        {
            levelStates.levels.Add(LevelState.Passed);
        }

        ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));

        // The next level's entry sits at currentLevel - 2, and its unlock threshold comes from the
        // config for currentLevel - 1. The cleared count is reread from storage, which already
        // includes the save just made.
        if (levelStates.levels.Count > currentLevel - 2)
        {
            if (GetClearedLevelNum() >= levelsConfig.GetLevelConfig(currentLevel - 1).unlockCondBosses && levelStates.levels[currentLevel - 2] < LevelState.Unlocked)
            {
                levelStates.levels[currentLevel - 2] = LevelState.Unlocked;
            }
        }
        else
        {
            if (GetClearedLevelNum() >= levelsConfig.GetLevelConfig(currentLevel - 1).unlockCondBosses)
            {
                levelStates.levels.Add(LevelState.Unlocked);
            }
        }
        ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));
    }

    /// <summary>
    /// Unlike Played and Passed, this skips the reload and works on levelStates as it stands in
    /// memory.
    /// </summary>
    public void ChangeSceneStates_Cleared()
    {

        if (levelStates.levels.Count > currentLevel - 3)
        {
            if (levelStates.levels[currentLevel - 3] < LevelState.Cleared)
            {
                levelStates.levels[currentLevel - 3] = LevelState.Cleared;
            }
        }
        else
        {
            levelStates.levels.Add(LevelState.Cleared);
        }

        ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));

        if (levelStates.levels.Count > currentLevel - 2)
        {
            if (GetClearedLevelNum() >= levelsConfig.GetLevelConfig(currentLevel - 1).unlockCondBosses && levelStates.levels[currentLevel - 2] < LevelState.Unlocked)
            {
                levelStates.levels[currentLevel - 2] = LevelState.Unlocked;
            }
        }
        else
        {
            if (GetClearedLevelNum() >= levelsConfig.GetLevelConfig(currentLevel - 1).unlockCondBosses)
            {
                levelStates.levels.Add(LevelState.Unlocked);
            }
        }
        ES3.Save("LevelStates", JsonUtility.ToJson(levelStates));
    }

    /// <summary>
    /// Reloads from storage on each call, replacing levelStates.
    /// </summary>
    public int GetClearedLevelNum()
    {
        InitLevelStates();
        return levelStates.GetClearedNum();
    }
}
