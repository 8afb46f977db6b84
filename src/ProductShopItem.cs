/// <summary>
/// Shop item identified by a product type; buying and selling keep the base event behavior.
/// </summary>
public class ProductShopItem : ShopItem
{
    #region Fields/Properties Inspector
    public ProductType productType;
    #endregion

    #region Buy/Sell
    public override void Buy()
    {
        base.Buy();
    }

    public override void Sell()
    {
        base.Sell();
    }
    #endregion
}
