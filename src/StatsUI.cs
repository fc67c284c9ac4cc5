/*
 * Fills two stats text blocks from the Stats record for a given mode, and moves the two stat
 * columns between horizontal and vertical anchored positions.
 */
using UnityEngine;
using TMPro;

public class StatsUI : MonoBehaviour
{
    [Header("Components")]
    public RectTransform statsLeft;
    public RectTransform statsRight;
    public TextMeshProUGUI[] statsText;

    [Header("Sizes")]
    public Vector2[] leftPositions;
    public Vector2[] rightPositions;

    // Private Variables
    private Settings _settings;
    private Stats _stats;

    public void UpdateOrientation(bool vertical)
    {
        // Index 1 of each position array is the vertical layout, index 0 the horizontal one.
        statsLeft.anchoredPosition = leftPositions[vertical ? 1 : 0];
        statsRight.anchoredPosition = rightPositions[vertical ? 1 : 0];
    }

    public void FillStats(string mode)
    {
        GameStats game_stats = _stats.StatsForMode(mode);

        // Splits longest, a count of seconds, into whole minutes and the remaining seconds. For
        // example, longest = 125 gives 02:05.
        int minutes = (int)(game_stats.longest / 60.0);
        int seconds = game_stats.longest - (60 * minutes);

        // N0 shows whole numbers with group separators; the first block holds games and longest
        // time, the second nuts, hits and bounces, one per line.
        statsText[0].text = string.Format("{0}\n{1}", game_stats.games.ToString("N0"), string.Format("{0:D2}:{1:D2}", minutes, seconds));
        statsText[1].text = string.Format("{0}\n{1}\n{2}", game_stats.nuts.ToString("N0"), game_stats.hits.ToString("N0"), game_stats.bounces.ToString("N0"));
    }

    private void Awake()
    {
        _settings = Settings.Instance;
        _stats = Stats.Instance;
    }
}
