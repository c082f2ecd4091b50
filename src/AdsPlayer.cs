/*
 * Base class for ad-network adapters. Init reads the ID and type maps from AdsConfig, builds a
 * reverse map from ID to position, and then passes the manager's handlers to the virtual
 * InitAdsPlugin. Subclasses report load state through OnAdsLoaded and OnAdsUnloaded. These keep
 * one list per type plus one list of all loaded positions, and IsAdsReady picks the list by the
 * position's configured type. The loading, playing and pause hooks here are empty. Init must run
 * before any lookup, because the maps start empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsPlayer : MonoBehaviour
{
    public AdsConfig config;

    protected Dictionary<AdsPos, string> adsIdDict = new Dictionary<AdsPos, string>();
    protected Dictionary<string, AdsPos> adsPosDict = new Dictionary<string, AdsPos>();
    protected Dictionary<AdsPos, AdsType> adsTypeDict = new Dictionary<AdsPos, AdsType>();

    /// <summary>
    /// adsLoaded holds every loaded position whatever its type; the three lists below split
    /// positions by the type reported when they loaded.
    /// </summary>
    protected List<AdsPos> adsLoaded = new List<AdsPos>();//loaded ads.
    protected List<AdsPos> interstitialAdsLoaded = new List<AdsPos>();
    protected List<AdsPos> bannerLoaded = new List<AdsPos>();
    protected List<AdsPos> rewardedVideoLoaded = new List<AdsPos>();

    public void Init(System.Action<AdsPos> onAdsPlayEnd, System.Action<AdsPos> onAdsClicked = null)
    {
        adsIdDict = config.Init();
        adsTypeDict = config.InitType();
        this.ForeachAds((pair) =>
        {
            // Only the first position seen for an ID is kept, so a repeated ID does not throw on
            // Add.
            if(!adsPosDict.ContainsKey(pair.Value))
            adsPosDict.Add(pair.Value, pair.Key);
        });

        // The plugin starts only after the maps are filled, so a subclass can use GetId and GetPos
        // during setup.
        InitAdsPlugin(onAdsPlayEnd,onAdsClicked);
    }

    protected virtual void InitAdsPlugin(System.Action<AdsPos> onAdsPlayEnd, System.Action<AdsPos> onAdsClicked = null)
    {}

    protected void OnAdsLoaded(AdsPos pos, AdsType type = AdsType.Any)
    {
        switch (type)
        {
            case AdsType.Interstitial:
                if (interstitialAdsLoaded.Contains(pos) == false)
                    interstitialAdsLoaded.Add(pos);
                break;
            case AdsType.Banner:
                if (bannerLoaded.Contains(pos) == false)
                    bannerLoaded.Add(pos);
                break;
            // Any, RewardedVideo and every other type that is not Interstitial or Banner go into
            // the rewarded-video list.
            default:
                if (rewardedVideoLoaded.Contains(pos) == false)
                    rewardedVideoLoaded.Add(pos);
                break;
        }
        if (adsLoaded.Contains(pos) == false)
            adsLoaded.Add(pos);
    }

    protected void OnAdsUnloaded(AdsPos pos, AdsType type = AdsType.Any)
    {
        switch (type)
        {
            case AdsType.Interstitial:
                if (interstitialAdsLoaded.Contains(pos) == true)
                    interstitialAdsLoaded.Remove(pos);
                break;
            case AdsType.Banner:
                if (bannerLoaded.Contains(pos) == true)
                    bannerLoaded.Remove(pos);
                break;
            default:
                if (rewardedVideoLoaded.Contains(pos) == true)
                    rewardedVideoLoaded.Remove(pos);
                break;
        }
        if (adsLoaded.Contains(pos) == true)
            adsLoaded.Remove(pos);
    }

    /// <summary>
    /// Marks every configured position as loaded under one type; with the default Any, all of them
    /// go into the rewarded-video list.
    /// </summary>
    protected void OnAllAdsLoaded(AdsType type = AdsType.Any)
    {
        foreach (var pair in adsIdDict)
            OnAdsLoaded(pair.Key, type);
    }

    public string GetId(AdsPos pos)
    {
        // The indexer throws KeyNotFoundException for a position or ID that is not in the maps.
        return adsIdDict[pos];
    }

    public AdsPos GetPos(string id)
    {
        return adsPosDict[id];
    }

    public AdsType GetType(AdsPos pos)
    {
        return adsTypeDict[pos];
    }

    public virtual void Load(AdsPos pos, AdsType type = AdsType.Any)
    {}

    public void LoadAll()
    {
        // Each position is loaded with its configured type from AdsConfig.
        foreach (var pair in adsIdDict)
            Load(pair.Key, GetType(pair.Key));
    }

    public virtual bool IsAdsReady(AdsPos pos)
    {
        AdsType type = adsTypeDict[pos];
        // A position configured as RewardedVideo but reported loaded as Interstitial is not ready,
        // because only the rewarded-video list is checked. A position configured as Any is checked
        // against the combined list.
        switch (type)
        {
            case AdsType.Interstitial:
                return interstitialAdsLoaded.Contains(pos);
            case AdsType.Banner:
                return bannerLoaded.Contains(pos);
            case AdsType.RewardedVideo:
                return rewardedVideoLoaded.Contains(pos);
            default:
                return adsLoaded.Contains(pos);
        }
    }
    
    public virtual void PlayAds(AdsPos pos)
    {}

    public virtual void CloseAds(AdsPos pos)
    {}

    public virtual void DestroyAds(AdsPos pos)
    {}

    public void ForeachAds(Action<KeyValuePair<AdsPos, string>> onPair)
    {
        foreach (var pair in adsIdDict)
            onPair(pair);
    }

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes.
    /// </summary>
    protected void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            OnPaused();
        else
            OnResumed();
    }

    protected virtual void OnPaused()
    {}
    protected virtual void OnResumed()
    {}
}
