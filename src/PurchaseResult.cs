/// <summary>
/// World.PurchaseUpgrade's outcome: complete, or short of coins or lives.
/// </summary>
public enum PurchaseResult
{
  Complete,
  Coins,
  Lives
}
