using System.Collections;

public static class Scoreboard
{
  public const int PageSize = 10;

  public static IEnumerator GetScores(IScoreboardHandler handler, string mode, int page, string id)
  {
    yield break;
  }

  public static IEnumerator GetPlayerScores(IScoreboardHandler handler, string mode, string id)
  {
    yield break;
  }
}
