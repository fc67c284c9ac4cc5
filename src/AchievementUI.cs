using TMPro;
using UnityEngine;

/// <summary>
/// The achievements tab: a scrolling list with a row for each achievement, showing the player's
/// progress summed over every mode, reached ones in their own colour.
/// </summary>
public class AchievementUI : MonoBehaviour
{
  [Header("Achievements")]
  public Achievement[] achievements = new Achievement[0];
  public World world = null;

  [Header("Rows")]
  public RectTransform contents = null;
  public TextMeshProUGUI rowPrefab = null;
  public float rowHeight = 0f;
  /// <summary>
  /// The height of the visible part of the list.
  /// </summary>
  public float viewHeight = 0f;

  [Header("Colors")]
  public Color rowNormal = Color.white;
  public Color rowReached = Color.white;

  private TextMeshProUGUI[] _rows = null;

  public void UpdateAchievements()
  {
    ConstructRows();
    GameStats[] mode_stats = new GameStats[world.modes.Length];
    for (int i = 0; i < mode_stats.Length; i++)
    {
      mode_stats[i] = Stats.Instance.StatsForMode(world.modes[i].name);
    }
    for (int i = 0; i < achievements.Length; i++)
    {
      Achievement achievement = achievements[i];
      int progress = 0;
      foreach (GameStats game_stats in mode_stats)
      {
        progress += (int)typeof(GameStats).GetField(achievement.stat).GetValue(game_stats);
      }
      bool reached = progress >= achievement.target;
      _rows[i].text = string.Format("{0}\n{1}/{2}", achievement.title, reached ? achievement.target : progress, achievement.target);
      _rows[i].color = reached ? rowReached : rowNormal;
    }
  }

  /// <summary>
  /// Moves the list a row against y (down shows later rows), held between its top and its end.
  /// </summary>
  public void ScrollContents(float y)
  {
    float end = System.Math.Max(0f, achievements.Length * rowHeight - viewHeight);
    Vector2 position = contents.anchoredPosition;
    position.y = Mathf.Clamp(position.y - y * rowHeight, 0f, end);
    contents.anchoredPosition = position;
  }

  private void ConstructRows()
  {
    if (_rows != null)
    {
      return;
    }
    _rows = new TextMeshProUGUI[achievements.Length];
    for (int i = 0; i < _rows.Length; i++)
    {
      GameObject clone = Instantiate(rowPrefab.gameObject);
      clone.transform.SetParent(contents);
      _rows[i] = clone.GetComponent<TextMeshProUGUI>();
      RectTransform row_transform = clone.GetComponent<RectTransform>();
      row_transform.anchoredPosition = new Vector2(0f, -rowHeight * i);
      row_transform.localScale = Vector3.one;
    }
  }
}
