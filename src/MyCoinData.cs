/// <summary>
/// Pairs a coin amount with a count of coins as one value.
/// </summary>
public struct MyCoinData
{
    public int _Coin;
    public int _CoinCount;
}
