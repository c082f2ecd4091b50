/*
 * Runs a character-selection screen. It restores the saved selection and the unlocked list through
 * ES3, shows one spawned model under the "Girl_Model_List" object, and toggles the matching skill
 * panel, head-icon highlight and action buttons. Start builds the first view. GirlSwitch is the
 * per-click path: it tears down the previous selection's highlight and panel, then builds the new
 * one. GirlDanceTrigger respawns the current model and fires its dance event. GirlIndex,
 * currentGirl and skill are shared state: each call treats currentGirl as the one live model and
 * skill as the panel currently shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GirlReset : MonoBehaviour
{
    /// <summary>
    /// Indices into girlModels, girlSkills, lockedGirlSkills and girlHeadIcons. It is reloaded from
    /// the "UnlockedGirlList" key, and this list is the default when that key is missing.
    /// </summary>
    public List<int> UnlockedGirlList = new List<int>();
    

    public int GirlIndex;
    public GameObject[] girlModels;
    GameObject model;
    public GameObject[] girlSkills;
    public GameObject[] lockedGirlSkills;
    public GameObject[] girlHeadIcons;
    public GameObject skill;
    GameObject lockedSkill;
    public GameObject AttributesObj;
    GameObject girlsList;
    public GameObject currentGirl;
    public GameObject Effect_DanceMusic;
    public GameObject girlWenHao;
    public GameObject danceButton;
    public GameObject bugGirlButton;
    
    public GameObject equipGirlButton;
    public GameObject equipedInfo;
    public Sprite girlHeadIconBg;
    public Sprite girlHeadIconSelectBg;

    public GameObject effect_Girl_Unlcok;
    
    public GameObject DanceMusic;
    public GameObject dailyRewardsInfo;

    // Start is called before the first frame update
    void Start()
    {
        AttributesObj = GameObject.Find("PlayerAndEnemyAttributes");
        // The saved key wins. The Attributes component's GirlIndex is used only when no
        // "GirlIndex" key exists yet.
        GirlIndex = ES3.Load("GirlIndex", AttributesObj.GetComponent<Attributes>().GirlIndex);
        
        
        girlsList = GameObject.Find("Girl_Model_List");

        UnlockedGirlList = ES3.Load("UnlockedGirlList", UnlockedGirlList);

        // A non-empty list means at least one character is owned, so the saved index gets its real
        // model. An empty list shows the girlWenHao object and the first locked skill panel
        // instead, and highlights icon 0.
        if (UnlockedGirlList.Count > 0)
        {
            for (int i = 0; i < UnlockedGirlList.Count; i++)
            {
                // Owned icons are tinted white; the others keep the colour set on them in the
                // scene.
                girlHeadIcons[UnlockedGirlList[i]].GetComponent<Image>().color = Color.white;
            }

            model = girlModels[GirlIndex];
            currentGirl = Instantiate(model, this.transform.position, this.transform.rotation);
            currentGirl.transform.SetParent(girlsList.transform);
            skill = girlSkills[GirlIndex];
            skill.SetActive(true);
            bugGirlButton.SetActive(false);
            dailyRewardsInfo.SetActive(false);
            danceButton.SetActive(true);
            equipedInfo.SetActive(true);
            // The highlight sprite goes on the icon's parent, and GirlSwitch swaps that same
            // parent back to girlHeadIconBg on deselect.
            girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconSelectBg;


        }
        else if (UnlockedGirlList.Count <= 0)
        {
            currentGirl = Instantiate(girlWenHao, this.transform.position, this.transform.rotation);
            currentGirl.transform.SetParent(girlsList.transform);

            skill = lockedGirlSkills[0];
            skill.SetActive(true);
            dailyRewardsInfo.SetActive(true);
            girlHeadIcons[0].transform.parent.GetComponent<Image>().sprite = girlHeadIconSelectBg;
        }
        
    }
    public void GirlSwitch(int index)
    {
        // Reloaded on every click so that characters unlocked since Start count as owned.
        UnlockedGirlList = ES3.Load("UnlockedGirlList", UnlockedGirlList);

        if (currentGirl)
        {
            Destroy(currentGirl);

        }

        if (UnlockedGirlList.Contains(index))
        {
            // The previous selection showed its unlocked or its locked skill panel depending on
            // ownership, so the same test picks which panel to hide.
            if (UnlockedGirlList.Contains(GirlIndex))
            {
                skill = girlSkills[GirlIndex];
                skill.SetActive(false);
                girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconBg;
            }
            else if (!UnlockedGirlList.Contains(GirlIndex))
            {
                skill = lockedGirlSkills[GirlIndex];
                skill.SetActive(false);
                girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconBg;
            }

            GirlIndex = index;
            model = girlModels[GirlIndex];
            currentGirl = Instantiate(model, this.transform.position, this.transform.rotation);
            currentGirl.transform.SetParent(girlsList.transform);
            skill = girlSkills[GirlIndex];
            skill.SetActive(true);
            bugGirlButton.SetActive(false);
            dailyRewardsInfo.SetActive(false);
            danceButton.SetActive(true);
            girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconSelectBg;
            
            // Compares against the saved equipped index. Because the fallback is the current
            // GirlIndex, a missing key counts as equipped. GirlSwitch reads "GirlIndex" but never
            // writes it.
            if (GirlIndex == ES3.Load("GirlIndex", GirlIndex))
            {
                equipGirlButton.SetActive(false);
                equipedInfo.SetActive(true);
            }
            else
            {
                equipGirlButton.SetActive(true);
                equipedInfo.SetActive(false);
            }
        }

        else if (!UnlockedGirlList.Contains(index))
        {
            if (UnlockedGirlList.Contains(GirlIndex))
            {
                skill = girlSkills[GirlIndex];
                skill.SetActive(false);
                girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconBg;
            }
            else if (!UnlockedGirlList.Contains(GirlIndex))
            {
                skill = lockedGirlSkills[GirlIndex];
                skill.SetActive(false);
                girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconBg;
            }

            GirlIndex = index;
            currentGirl = Instantiate(girlWenHao, this.transform.position, this.transform.rotation);
            currentGirl.transform.SetParent(girlsList.transform);
            skill = lockedGirlSkills[GirlIndex];
            skill.SetActive(true);
            equipGirlButton.SetActive(false);
            // Index 0 is offered through dailyRewardsInfo; any other locked index shows
            // bugGirlButton instead.
            if (GirlIndex == 0)
            {
                dailyRewardsInfo.SetActive(true);
                bugGirlButton.SetActive(false);
            }
            else
            {
                dailyRewardsInfo.SetActive(false);
                bugGirlButton.SetActive(true);
            }
            danceButton.SetActive(false);
            equipedInfo.SetActive(false);
            girlHeadIcons[GirlIndex].transform.parent.GetComponent<Image>().sprite = girlHeadIconSelectBg;
        }
    }

    public void GirlDanceTrigger()
    {
        Destroy(currentGirl);
        model = girlModels[GirlIndex];
        currentGirl = Instantiate(model, this.transform.position, this.transform.rotation);
        // The effect spawns at world position (0, 1, 0), not at this object, and is neither
        // parented nor tracked.
        Instantiate(Effect_DanceMusic, new Vector3(0, 1, 0), transform.rotation);
        currentGirl.transform.SetParent(girlsList.transform);
        // The event goes to the first PlayMakerFSM found on the new model or its children.
        currentGirl.GetComponentInChildren<PlayMakerFSM>().SendEvent("GirlDance");
    }

    /// <summary>
    /// Returns the icon's own sprite, not the selection background held by its parent.
    /// </summary>
    public Sprite GetGirlHead(int index)
    {
        return girlHeadIcons[index].GetComponent<Image>().sprite;
    }
}
