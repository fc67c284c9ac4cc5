using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's stats and local best scores per mode, read from stats.json in
/// Application.persistentDataPath on each call. A mode missing there has not been played.
/// </summary>
public class Stats
{
  [Serializable]
  private class ModeStats
  {
    public string name = "";
    public GameStats stats = new GameStats();
    public HighScore[] scores = new HighScore[0];
  }

  [Serializable]
  private class StatsFile
  {
    public ModeStats[] modes = new ModeStats[0];
  }

  public static Stats Instance { get; } = new Stats();

  /// <summary>
  /// The mode's best scores, best first, padded with blank rows (time 0) to a page.
  /// </summary>
  public HighScores ScoresForMode(string mode)
  {
    HighScore[] best = ReadMode(mode)?.scores.OrderByDescending(s => s.score).ToArray() ?? new HighScore[0];
    HighScore[] scores = new HighScore[Scoreboard.PageSize];
    for (int i = 0; i < scores.Length; i++)
    {
      scores[i] = i < best.Length ? best[i] : new HighScore();
    }
    return new HighScores { scores = scores };
  }

  public GameStats StatsForMode(string mode)
  {
    return ReadMode(mode)?.stats ?? new GameStats();
  }

  private ModeStats ReadMode(string mode)
  {
    string path = Path.Combine(Application.persistentDataPath, "stats.json");
    if (!File.Exists(path))
    {
      return null;
    }
    return JsonUtility.FromJson<StatsFile>(File.ReadAllText(path)).modes.FirstOrDefault(m => m.name == mode);
  }
}
