using System;

[Serializable]
public class Upgrade
{
  public string title = "";
  public string description = "";
  /// <summary>
  /// Index into World.UpgradeCategories.
  /// </summary>
  public int category = 0;
  public UpgradePrice price = new UpgradePrice();
}
