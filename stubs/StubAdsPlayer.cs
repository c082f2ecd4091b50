// Stand-in for the ad network's adapter: every position loads at once, a played ad finishes at
// once, and the next ad for that position loads one frame later. No ad is shown.
using System;
using System.Collections;
using UnityEngine;

public class StubAdsPlayer : AdsPlayer
{
    Action<AdsPos> onAdsPlayEnd;
    Action<AdsPos> onAdsClicked;

    protected override void InitAdsPlugin(Action<AdsPos> onAdsPlayEnd, Action<AdsPos> onAdsClicked = null)
    {
        this.onAdsPlayEnd = onAdsPlayEnd;
        this.onAdsClicked = onAdsClicked;
        LoadAll();
    }

    public override void Load(AdsPos pos, AdsType type = AdsType.Any)
    {
        OnAdsLoaded(pos, type);
        Debug.Log("Ad loaded " + pos + " " + type);
    }

    public override void PlayAds(AdsPos pos)
    {
        OnAdsUnloaded(pos, GetType(pos));
        Debug.Log("Ad shown " + pos);
        onAdsPlayEnd(pos);
        StartCoroutine(LoadNext(pos));
    }

    IEnumerator LoadNext(AdsPos pos)
    {
        yield return null;
        Load(pos, GetType(pos));
    }

    /// <summary>
    /// The player taps the ad at this position.
    /// </summary>
    public void Click(AdsPos pos)
    {
        Debug.Log("Ad clicked " + pos);
        onAdsClicked?.Invoke(pos);
    }
}
