/// <summary>
/// How a shop opens; EndRound opens the Round kind.
/// </summary>
public enum ShopType
{
  OpeningTown,
  Round
}
