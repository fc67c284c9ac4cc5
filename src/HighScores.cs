/*
 * Wraps a score array, as Stats.ScoresForMode returns it padded to a page.
 */
using System;

[Serializable]
public class HighScores
{
  public HighScore[] scores = new HighScore[0];
}
