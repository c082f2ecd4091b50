/*
 * Supplies the ad settings an AdsPlayer reads when it starts: a map from each ad position to its
 * unit ID, a map from each position to its ad type, and the app ID and key strings. Init and
 * InitType build a new dictionary on every call, so a caller can change the one it gets without
 * affecting later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsConfig : MonoBehaviour
{
    private string appID = "YOUR_APP_ID";
    private string appKey = "YOUR_APP_KEY";

    /// <summary>
    /// InitType gives every position this type, so AdsPlayer.IsAdsReady checks the rewarded-video
    /// list for all nine positions unless this value changes.
    /// </summary>
    private AdsType defaultType = AdsType.RewardedVideo;
    public Dictionary<AdsPos, string> Init()
    {
        Dictionary<AdsPos, string> dict = new Dictionary<AdsPos, string>();
        // All nine positions get the same ID string here, so AdsPlayer.Init can keep only one of
        // them in its ID-to-position map.
        dict.Add(AdsPos.FreeChest, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.FreeCard, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.FreeCoin, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.FreeGem, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.ExtraChest, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.DoubleReward, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.Pause, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.Revive, "YOUR_AD_UNIT_ID");
        dict.Add(AdsPos.Trial, "YOUR_AD_UNIT_ID");

        return dict;
    }
    public Dictionary<AdsPos, AdsType> InitType()
    {
        Dictionary<AdsPos, AdsType> dict = new Dictionary<AdsPos, AdsType>();
        dict.Add(AdsPos.FreeChest, defaultType);
        dict.Add(AdsPos.FreeCard, defaultType);
        dict.Add(AdsPos.FreeCoin, defaultType);
        dict.Add(AdsPos.FreeGem, defaultType);
        dict.Add(AdsPos.ExtraChest, defaultType);
        dict.Add(AdsPos.DoubleReward, defaultType);
        dict.Add(AdsPos.Pause, defaultType);
        dict.Add(AdsPos.Revive, defaultType);
        dict.Add(AdsPos.Trial, defaultType);

        return dict;
    }

    public string GetAppId()
    {
        return appID;
    }

    public string GetAppKey()
    {
        return appKey;
    }
}
