/// <summary>
/// The kind of ad a position shows. Any counts as rewarded when loaded.
/// </summary>
public enum AdsType
{
    Any,
    Interstitial,
    Banner,
    RewardedVideo
}
