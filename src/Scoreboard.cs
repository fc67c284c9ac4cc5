using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client of the leaderboard server, whose address is the SCOREBOARD_URL setting (read at each
/// request). Pages hold <see cref="PageSize"/> scores, best first.
/// </summary>
public static class Scoreboard
{
  public const int PageSize = 10;

  private const string DefaultUrl = "http://localhost:5080";

  /// <summary>
  /// A page of scores as the server sends it.
  /// </summary>
  [Serializable]
  private class ScorePage
  {
    public int page = 0;
    public HighScore[] scores = null;
  }

  public static IEnumerator GetScores(IScoreboardHandler handler, string mode, int page, string id)
  {
    return Load(handler, string.Format("scores?mode={0}&page={1}&id={2}", mode, page, id));
  }

  /// <summary>
  /// Loads the page that holds the player's best score; the handler gets that page's number.
  /// </summary>
  public static IEnumerator GetPlayerScores(IScoreboardHandler handler, string mode, string id)
  {
    return Load(handler, string.Format("scores/player?mode={0}&id={1}", mode, id));
  }

  private static IEnumerator Load(IScoreboardHandler handler, string query)
  {
    string url = Environment.GetEnvironmentVariable("SCOREBOARD_URL") ?? DefaultUrl;
    using (UnityWebRequest request = UnityWebRequest.Get(string.Format("{0}/{1}", url.TrimEnd('/'), query)))
    {
      yield return request.SendWebRequest();

      if (request.result != UnityWebRequest.Result.Success)
      {
        handler.ScoreboardLoadFail();
        yield break;
      }

      ScorePage result = JsonUtility.FromJson<ScorePage>(request.downloadHandler.text);
      handler.ScoreboardLoadSuccess(result.scores, result.page);
    }
  }
}
