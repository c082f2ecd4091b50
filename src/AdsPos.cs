/// <summary>
/// The places in the game where an ad can be shown.
/// </summary>
public enum AdsPos
{
    FreeChest,
    FreeCard,
    FreeCoin,
    FreeGem,
    ExtraChest,
    DoubleReward,
    Pause,
    Revive,
    Trial
}
