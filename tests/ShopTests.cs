/*
 * Queries the in-app purchase catalogue for per-product data, per-currency prices, region
 * currencies and exchange rates, and records server prices per SKU.
 */
using UnityEngine;
using Xunit;

public class ShopTests : EngineTest
{
    [Fact]
    public void CatalogueGivesPricesByCurrencyAndServerPrices()
    {
        LoadScene(0);
        string sku = IapConfig.GetPid(1);

        Assert.Equal(1, IapConfig.GetIndex(sku));
        Assert.Equal(1.99f, IapConfig.GetPrice(sku, Currency.USD));
        Assert.Equal(27f, IapConfig.GetPrice(sku, Currency.KES));
        // The price can also be looked up by index; THB is compared to 4 decimals.
        Assert.Equal(7.96f, IapConfig.GetPrice(1, Currency.THB), 4);
        Assert.Equal("small_hc", IapConfig.GetName(sku));
        Assert.Equal("Small package of hc", IapConfig.GetDesc(sku));
        Assert.Equal(1, IapConfig.GetAmount(sku));
        Assert.True(IapConfig.GetConsumable(sku));
        Assert.False(IapConfig.GetConsumable(IapConfig.GetPid(6)));
        Assert.Equal(Currency.USD, IapConfig.GetCurrency(Region.EG));
        Assert.Equal(0.5f, IapConfig.GetExchangeRate(IapConfig.GetCurrency(Region.MY)));

        IapConfig.AddServerPrice(sku, 2.49f);
        // A second server price for the same SKU replaces the first.
        IapConfig.AddServerPrice(sku, 2.99f);
        Assert.Equal(2.99f, IapConfig.GetServerPrice(sku));
        // An unknown SKU gives 0 and logs an error instead of throwing.
        Assert.Equal(0f, IapConfig.GetServerPrice("unknown.sku"));
        Assert.Contains("Error: No price unknown.sku", Log);
    }
}
