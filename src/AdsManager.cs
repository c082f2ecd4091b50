/*
 * Sends ad requests from game code to an AdsPlayer and reports ad events to AnalyzeManager.
 * PlayAds stores finish and click actions for the position, then asks the player to play. The
 * player later calls OnAdsFinished or OnAdsClicked with that position, and these run the stored
 * action. Each position holds only the latest request's actions. On WebGL no ad is shown: the
 * finish action runs at once and nothing is reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager inst;

    public AdsPlayer player;

	Dictionary<AdsPos, System.Action> adsPlayedActionDict = new Dictionary<AdsPos, System.Action>();
	Dictionary<AdsPos, System.Action> adsClickedActionDict = new Dictionary<AdsPos, System.Action>();
    
    public string test;
    AdsPos played;

    void Awake()
    {
        inst = this;

        // The player gets this manager's handlers, so its later reports reach the stored actions.
        // Without an assigned player, no handlers are registered.
        if (player != null)
            player.Init(OnAdsFinished, OnAdsClicked);
    }

    public void PlayAds(AdsPos pos, Action onAdFinished = null, Action onAdClicked = null, Action onNoAds = null)
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer)
        {
            onAdFinished?.Invoke();
            return;
        }
        
        if(IsAdsReady(pos) == false)
        {
            Debug.LogError("Ads is not ready!");
            if(onNoAds != null)
                onNoAds();
            return;
        }

		// A new request for the same position overwrites the previous actions, so an earlier
		// request that is still pending loses its callbacks.
		if (adsPlayedActionDict.ContainsKey(pos))
		{
			adsPlayedActionDict[pos] = () =>
			{
                onAdFinished?.Invoke();
				// pos + "" turns the enum into its name, so Revive is reported as "Revive".
				AnalyzeManager.inst.OnAdComplete(pos + "");
			};
		}
		else
		{
			adsPlayedActionDict.Add(pos, () =>
			{
				onAdFinished?.Invoke();
				AnalyzeManager.inst.OnAdComplete(pos + "");
			});
		}

		if (adsClickedActionDict.ContainsKey(pos))
		{
			adsClickedActionDict[pos] = () =>
			{
                onAdClicked?.Invoke();
				AnalyzeManager.inst.OnAdClicked(pos + "");
			};
		}
		else
		{
			adsClickedActionDict.Add(pos, () =>
			{
				onAdClicked?.Invoke();
				AnalyzeManager.inst.OnAdClicked(pos + "");
			});
		}

		// The actions are stored before this call, so a finish reported during PlayAds still finds
		// them.
		player.PlayAds(pos);
        played = pos;
        Debug.LogWarning("PlayAds " + pos);
		AnalyzeManager.inst.OnAdPlay(pos + "");
    }

	void OnAdsFinished(AdsPos pos)
    {
        // Positions never requested through PlayAds have no stored action and are ignored.
        if(adsPlayedActionDict.ContainsKey(pos))
            adsPlayedActionDict[pos]();

    }

    void OnAdsClicked(AdsPos pos)
    {
        if(adsClickedActionDict.ContainsKey(pos))
            adsClickedActionDict[pos]();
    }

    public bool IsAdsReady(AdsPos pos)
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer)
            return true;
        return player.IsAdsReady(pos);
    }
}
