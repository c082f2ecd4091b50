/// <summary>
/// The currencies the shop prices products in.
/// </summary>
public enum Currency
{
    CNR,
    USD,
    INR,
    IDR,
    TWD,
    VND,
    THB,
    PHP,
    MYR,
    KES,
    NGN,
    UGX,
    ETB,
    IRR
}
