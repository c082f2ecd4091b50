/// <summary>
/// Why virtual currency was spent, for analytics.
/// </summary>
public enum SpendReason
{
}
