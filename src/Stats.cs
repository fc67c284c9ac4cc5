public class Stats
{
  public static Stats Instance { get; } = new Stats();

  public HighScores ScoresForMode(string mode)
  {
    return new HighScores();
  }

  public GameStats StatsForMode(string mode)
  {
    return new GameStats();
  }
}
