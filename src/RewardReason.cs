/// <summary>
/// Why virtual currency was rewarded, for analytics.
/// </summary>
public enum RewardReason
{
}
