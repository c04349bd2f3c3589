/// <summary>
/// Shop cell states free, coin and ad, numbered 0 to 2.
/// </summary>
public enum ShopCellState
{
    free,
    coin,
    ad,
}
