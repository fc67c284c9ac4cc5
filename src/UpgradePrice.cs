/*
 * An upgrade's cost; PurchaseUpgrade checks both amounts are held before paying.
 */
using System;

[Serializable]
public class UpgradePrice
{
  public int coins = 0;
  public int lives = 0;
}
