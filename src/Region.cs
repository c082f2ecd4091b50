/// <summary>
/// The player's region, which picks the shop's currency.
/// </summary>
public enum Region
{
    CN,
    US,
    IN,
    ID,
    TW,
    VN,
    TH,
    PH,
    MY,
    KE,
    NG,
    EG,
    UG,
    ET,
    IR
}
