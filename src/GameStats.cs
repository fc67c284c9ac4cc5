/*
 * Per-mode counters from stats.json; AchievementUI reads a field by its name.
 */
using System;

[Serializable]
public class GameStats
{
  public int games = 0;
  /// <summary>
  /// In seconds.
  /// </summary>
  public int longest = 0;
  public int nuts = 0;
  public int hits = 0;
  public int bounces = 0;
}
