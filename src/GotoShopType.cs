// Cash is the crystal currency.
public enum GotoShopType
{
    Coin,
    Crystal,
    Cash = Crystal
}
