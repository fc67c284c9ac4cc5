using System;

[Serializable]
public class Achievement
{
  public string title = "";
  /// <summary>
  /// The name of the GameStats field it counts, summed over the modes.
  /// </summary>
  public string stat = "games";
  public int target = 1;
}
