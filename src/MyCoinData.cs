/// <summary>
/// Coin total and spawn count for one CoinMaker run.
/// </summary>
public struct MyCoinData
{
    public int _Coin;
    public int _CoinCount;
}
