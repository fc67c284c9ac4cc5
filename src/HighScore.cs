using System;

[Serializable]
public class HighScore
{
  public int score = 0;
  public string name = "";
  /// <summary>
  /// Unix seconds; 0 for a blank row.
  /// </summary>
  public long time = 0;
  public bool self = false;
}
