/// <summary>
/// Callbacks from Scoreboard.Load: scores and page on success, or a failure.
/// </summary>
public interface IScoreboardHandler
{
  void ScoreboardLoadSuccess(HighScore[] scores, int page);
  void ScoreboardLoadFail();
  void ScoreboardPostSuccess(string mode, HighScore[] scores, int page);
  void ScoreboardPostFail();
}
