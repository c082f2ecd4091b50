/*
 * Holds a static catalogue of in-app products. Parallel arrays, read by product position, give
 * price, amount, name, description and consumable flag, and skus maps a store product id to that
 * position through IndexOf. Awake fills the static region and currency tables once per process, so
 * lookups by region, or by a currency other than USD, need some IapConfig to have woken up first.
 * GetPrice picks between the base list, a fixed per-currency table, and base price times exchange
 * rate. A separate dictionary holds prices reported at run time through AddServerPrice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IapConfig : MonoBehaviour
{
    /// <summary>
    /// Base list, returned unchanged for Currency.USD and multiplied by an exchange rate for
    /// currencies that have no table of their own.
    /// </summary>
    private static float[] prices = new float[] { 4.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 1.99f, 4.99f, 9.99f, 19.99f, 29.99f, 49.99f, 19.99f, 3.99f, 4.99f, 3.99f, 9.99f, 9.99f, 29.99f, 4.99f, 3.99f, 9.99f, 4.99f, 9.99f, 9.99f };
    /// <summary>
    /// Currencies with a hand-set price list; such a table replaces the base price outright rather
    /// than scaling it.
    /// </summary>
    private static Dictionary<Currency, float[]> regionPrices = new Dictionary<Currency, float[]>();

    private static int[] amounts = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
    /// <summary>
    /// names and descs are read by position alone, so the same text can appear at two positions
    /// without clashing.
    /// </summary>
    private static string[] names = new string[] {"welcome_offer",  "small_hc",  "medium_hc",  "large_hc", "huge_hc", "collosal_hc", "spe_off_s",  "spe_off_m",  "spe_off_l", "spe_off_xl", "spe_off_xxl", "spe_off_xxxl", "welcome_offer_big", "VIP SUBSCRIPTION", "live_offer_1", "welcome_offer_1", "welcome_offer_2", "welcome_offer_big_1", "welcome_offer_big_2", "SHERIFF OFFER", "RICK OFFER", "CHARACTER OFFER", "Small event offer", "Big event offer", "CHARACTER OFFER" };
    private static string[] descs = new string[] { "Welcome offer", "Small package of hc", "Medium package of hc", "Large package of hc", "Huge package of hc", "Collosal package of hc", "Special offer small", "Special offer medium", "Special offer large", "Special offer extra large", "Special offer extra extra large", "Special offer extra extra extra large", "MACHINEGUN OFFER", "INSTANT REVIVES, COINS AND GEMS EVERYDAY!", "CHESTS FULL OF CARDS AND COINS", "Welcome offer", "Welcome offer", "MACHINEGUN OFFER", "MACHINEGUN OFFER", "SHERIFF RICK, CHEST AND COINS", "LOTS OF COINS, CHEST AND RICK", "CHEST, CHARACTER AND COINS", "TICKETS, COINS AND CHEST", "CHEST, COINS AND TICKETS", "POWERFUL LING" };
    /// <summary>
    /// The order of skus defines every product index; inserting or reordering an id shifts the
    /// meaning of the entries in all the other arrays.
    /// </summary>
    public static List<string> skus = new List<string>(new string[] { "com.zalvito.modernpioneer.welcome_offers_d1", "com.zalvito.modernpioneer.small_hc_1", "com.zalvito.modernpioneer.medium_hc", "com.zalvito.modernpioneer.large_hc", "com.zalvito.modernpioneer.huge_hc", "com.zalvito.modernpioneer.collosal_hc", "com.zalvito.modernpioneer.spe_off_s_d1",
        "com.zalvito.modernpioneer.spe_off_m_d1", "com.zalvito.modernpioneer.spe_off_l_d1", "com.zalvito.modernpioneer.spe_off_xl_d1", "com.zalvito.modernpioneer.spe_off_xxl_d1", "com.zalvito.modernpioneer.spe_off_xxxl_d1", "com.zalvito.modernpioneer.welcome_offer_big_d1", "com.zalvito.modernpioneer.subscription.vip1",
        "com.zalvito.modernpioneer.live_offer_1_d1", "com.zalvito.modernpioneer.welcome_offer_1_d1", "com.zalvito.modernpioneer.welcome_offer_2_d1", "com.zalvito.modernpioneer.welcome_offer_big_1_d1", "com.zalvito.modernpioneer.welcome_offer_big_2_d1" ,
        "com.zalvito.modernpioneer.welcome_offer_rick_d1","com.zalvito.modernpioneer.welcome_offer_rick_1_d1","com.zalvito.modernpioneer.welcome_offer_rick_2_d1", "com.zalvito.modernpioneer.live_event_1_d1",
        "com.zalvito.modernpioneer.live_event_2_d1", "com.zalvito.modernpioneer.character_ling_d1"});

    private static bool[] consumable = new bool[] { true, true, true, true, true, true, false, false, false, false, false, false };

    private static Dictionary<Region, Currency> currencyDict = new Dictionary<Region, Currency>();
    private static Dictionary<Currency, float> exchangeRateDict = new Dictionary<Currency, float>();

    private static Dictionary<string, float> serverPriceDict = new Dictionary<string, float>();

    void Awake()
    {
        // These tables are static and outlive scene loads, and Dictionary.Add throws on a repeated
        // key, so each block fills only when its table is empty.
        if (currencyDict.Count == 0)
        {
            currencyDict.Add(Region.CN, Currency.CNR);
            currencyDict.Add(Region.US, Currency.USD);
            currencyDict.Add(Region.IN, Currency.INR);
            currencyDict.Add(Region.ID, Currency.IDR);
            currencyDict.Add(Region.TW, Currency.TWD);
            currencyDict.Add(Region.VN, Currency.VND);
            currencyDict.Add(Region.TH, Currency.THB);
            currencyDict.Add(Region.PH, Currency.PHP);
            currencyDict.Add(Region.MY, Currency.MYR);
            currencyDict.Add(Region.KE, Currency.KES);
            currencyDict.Add(Region.NG, Currency.NGN); // nigeria
            // Maps to USD, so GetPrice returns the base list unchanged for this region.
            currencyDict.Add(Region.EG, Currency.USD); // egypt
            currencyDict.Add(Region.UG, Currency.UGX); // uganda
            currencyDict.Add(Region.ET, Currency.ETB); // ethiopia
            currencyDict.Add(Region.IR, Currency.IRR); // iran
        }

        if (exchangeRateDict.Count == 0)
        {
            exchangeRateDict.Add(Currency.CNR, 1);
            exchangeRateDict.Add(Currency.INR, 10);
            exchangeRateDict.Add(Currency.IDR, 2000);
            exchangeRateDict.Add(Currency.TWD, 5);
            exchangeRateDict.Add(Currency.VND, 3000);
            exchangeRateDict.Add(Currency.THB, 4);
            exchangeRateDict.Add(Currency.PHP, 7);
            exchangeRateDict.Add(Currency.MYR, 0.5f);
            exchangeRateDict.Add(Currency.KES, 10);
            exchangeRateDict.Add(Currency.NGN, 50);
            // GetPrice returns USD prices before it ever looks at this table, so only
            // GetExchangeRate returns this entry.
            exchangeRateDict.Add(Currency.USD, 0.15f);
            exchangeRateDict.Add(Currency.UGX, 500);
            exchangeRateDict.Add(Currency.ETB, 4);
            exchangeRateDict.Add(Currency.IRR, 4000);
        }

        // Guarded per currency, so a second Awake adds no key twice.
        if (!regionPrices.ContainsKey(Currency.USD))
        {
            regionPrices.Add(Currency.USD, new float[] { 0.1f, 0.30f, 1f, 2f, 3f, 5f, 0.20f, 0.30f, 0.50f, 0.30f, 0.30f, 0.30f });
        }

        if (!regionPrices.ContainsKey(Currency.KES))
        {
            regionPrices.Add(Currency.KES, new float[] { 9, 27, 90, 180, 270, 450 , 9, 27, 45, 9, 9, 9});
        }

        if (!regionPrices.ContainsKey(Currency.NGN))
        {
            regionPrices.Add(Currency.NGN, new float[] { 36, 108, 360, 720, 1080, 1800 , 36, 108, 180, 36, 36, 36});
        }

        if (!regionPrices.ContainsKey(Currency.INR))
        {
            regionPrices.Add(Currency.INR, new float[] { 7, 21, 70, 140, 210, 350 , 14, 21, 35, 7, 7, 7});
        }
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside skus.
    /// </summary>
    public static string GetPid(int index)
    {
        return skus[index];
    }

    /// <summary>
    /// Returns -1 for an id not in skus. The string overloads below pass that on, and indexing an
    /// array with -1 throws.
    /// </summary>
    public static int GetIndex(string sku)
    {
        return skus.IndexOf(sku);
    }

    public static float GetPrice(string pid, Currency currency)
    {
        return GetPrice(GetIndex(pid), currency);
    }

    /// <summary>
    /// Example: index 1 in THB has no table of its own, so it returns 1.99 × 4 = 7.96. Index 2 in
    /// KES uses its table and returns 90. A currency in neither table throws KeyNotFoundException.
    /// </summary>
    public static float GetPrice(int index, Currency currency)
    {
        if (currency == Currency.USD)
        {
            return prices[index];
        }

        if (regionPrices.ContainsKey(currency))
        {
            return regionPrices[currency][index];
        }

        return prices[index] * exchangeRateDict[currency];
    }

    public static int GetAmount(string pid)
    {
        return GetAmount(GetIndex(pid));
    }

    public static int GetAmount(int index)
    {
        return amounts[index];
    }

    public static string GetName(string pid)
    {
        return GetName(GetIndex(pid));
    }

    public static string GetName(int index)
    {
        return names[index];
    }

    public static string GetDesc(string pid)
    {
        return GetDesc(GetIndex(pid));
    }

    public static string GetDesc(int index)
    {
        return descs[index];
    }

    /// <summary>
    /// Throws KeyNotFoundException for a region with no entry, including any call made before Awake
    /// has filled the table.
    /// </summary>
    public static Currency GetCurrency(Region region)
    {
        return currencyDict[region];
    }

    public static float GetExchangeRate(Currency currency)
    {
        return exchangeRateDict[currency];
    }

    public static bool GetConsumable(string pid)
    {
        return GetConsumable(GetIndex(pid));
    }

    public static bool GetConsumable(int index)
    {
        return consumable[index];
    }

    /// <summary>
    /// A later report for the same id overwrites the earlier one.
    /// </summary>
    public static void AddServerPrice(string pid, float price)
    {
        if (serverPriceDict.ContainsKey(pid))
        {
            serverPriceDict[pid] = price;
        }
        else
        {
            serverPriceDict.Add(pid, price);
        }
    }

    /// <summary>
    /// A missing id logs an error and yields 0, so callers cannot tell it apart from a real zero
    /// price.
    /// </summary>
    public static float GetServerPrice(string pid)
    {
        if (serverPriceDict.ContainsKey(pid))
        {
            return serverPriceDict[pid];
        }
        else
        {
            Debug.LogError("No price " + pid);
            return 0;
        }
    }
}
