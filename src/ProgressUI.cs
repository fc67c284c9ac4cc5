/*
 * Runs a progress page with three tabs: 0 for achievements, 1 for local scores and stats, and 2
 * for the global leaderboard. The current page and the game mode picked in a dropdown together
 * decide which lists get filled. Changing either one refills the lists through SetPage.
 * UpdateSizes lays out the score frame and mode dropdown from arrays indexed 0 for horizontal and
 * 1 for vertical. Awake builds the dropdown options from world.modes, and Start assigns them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class ProgressUI : PageUI
{
  [Header("Components")]
  public AchievementUI achievements = null;
  public ScoreUI scores = null;
  public StatsUI stats = null;
  public RectTransform modeFrame = null;
  public GameObject modeLabel = null;
  public Image modePrompt = null;
  public TMP_Dropdown mode = null;
  public World world = null;

  [Header("Score Frame")]
  public RectTransform scoreFrame = null;
  /// <summary>
  /// Each layout array needs two entries: index 0 for horizontal and index 1 for vertical.
  /// </summary>
  public Vector2[] localSizeMin = new Vector2[0];
  public Vector2[] localSizeMax = new Vector2[0];
  public Vector2[] globalSizeMin = new Vector2[0];
  public Vector2[] globalSizeMax = new Vector2[0];
  public Vector2[] localMode = new Vector2[0];
  public Vector2[] globalMode = new Vector2[0];

  private List<TMP_Dropdown.OptionData> _modeOptions = null;
  private AudioSource _source = null;
  private Settings _settings = null;
  private int _page = 0;
  private int _mode = 0;
  private bool _vertical = false;

  public void ButtonAchievements()
  {
    SetPage(0, false);
  }

  public void ButtonStats()
  {
    SetPage(1, false);
  }

  public void ButtonLeaderboard()
  {
    SetPage(2, false);
  }

  public void MenuMode()
  {
    // Out-of-range dropdown values are ignored, because _mode indexes world.modes.
    if (mode.value < 0 || mode.value >= world.modes.Length)
    {
      return;
    }
    _mode = mode.value;
    SetPage(_page, false);
  }

  public override bool SetPage(int page, bool navigation)
  {
    if (_settings.Sound == SoundLevel.Full)
    {
      _source.Play();
    }
    tabs.SetPage(page, navigation);
    achievements.gameObject.SetActive(page == 0);
    // The score panel stays visible on both pages 1 and 2, while the stats panel shows only on
    // page 1.
    scores.gameObject.SetActive(page != 0);
    stats.gameObject.SetActive(page == 1);
    if (page == 0)
    {
      achievements.UpdateAchievements();
    }
    if (page == 1)
    {
      scores.FillScoresLocal(world.modes[_mode].name, -1);
      stats.FillStats(world.modes[_mode].name);
    }
    else if (page == 2)
    {
      // The leaderboard opens at the Home position each time page 2 is set.
      scores.FillScoresGlobal(world.modes[_mode].name, GlobalScorePosition.Home, 0);
    }
    _page = page;
    UpdateSizes();
    return true;
  }

  public override void UpdatePage(int amount, bool navigation)
  {
    // Wraps around the three pages: from page 0 with amount -1 it goes to 2, and from page 2 with
    // +1 it goes to 0.
    int page = _page + amount;
    if (page < 0)
    {
      page = 2;
    }
    else if (page > 2)
    {
      page = 0;
    }
    SetPage(page, navigation);
  }

  public override bool Navigate(Vector2 direction)
  {
    if (_page == 0)
    {
      // Only the vertical axis scrolls the achievements list.
      achievements.ScrollContents(direction.y);
      return true;
    }
    else if (_page == 2)
    {
      if (direction.y > 0f)
      {
        // The up arrow for the current orientation animates only when the scroll call returns
        // true.
        if (scores.ScrollGlobalUp())
        {
          scores.scrollUp[_vertical ? 1 : 0].Animate(true, false);
        }
      }
      else if (direction.y < 0f)
      {
        if (scores.ScrollGlobalDown())
        {
          scores.scrollDown[_vertical ? 1 : 0].Animate(true, false);
        }
      }
      return true;
    }
    else
    {
      return true;
    }
  }

  public override void Submit()
  {
  }

  public override void SecondaryAction()
  {
    // The mode dropdown opens only on score pages, since the achievements page does not use _mode.
    if (_page != 0)
    {
      mode.Show();
    }
  }

  public override void TertiaryAction()
  {
    if (_page == 2)
    {
      scores.ScrollHome();
    }
  }

  public override bool RootNavigation()
  {
    // Returns false on the achievements page and while the dropdown is expanded.
    if (_page == 0)
    {
      return false;
    }
    if (mode.IsExpanded)
    {
      return false;
    }
    return true;
  }

  public override bool UpdateOrientation(bool vertical)
  {
    _vertical = vertical;
    UpdateSizes();
    return true;
  }

  private void UpdateSizes()
  {
    if (_page == 0)
    {
      return;
    }
    if (_page == 1)
    {
      scoreFrame.offsetMin = localSizeMin[_vertical ? 1 : 0];
      scoreFrame.offsetMax = localSizeMax[_vertical ? 1 : 0];
      modeFrame.anchoredPosition = localMode[_vertical ? 1 : 0];
      modeLabel.SetActive(true);
    }
    else if (_page == 2)
    {
      scoreFrame.offsetMin = globalSizeMin[_vertical ? 1 : 0];
      scoreFrame.offsetMax = globalSizeMax[_vertical ? 1 : 0];
      modeFrame.anchoredPosition = globalMode[_vertical ? 1 : 0];
      // On the leaderboard, the mode label shows only in vertical layout.
      modeLabel.SetActive(_vertical);
    }
    scores.UpdateOrientation(_vertical);
    stats.UpdateOrientation(_vertical);
    // Shows the MenuSecondary prompt because SecondaryAction is what opens the mode dropdown.
    modePrompt.gameObject.SetActive(Platform.HasGamepadInput);
    if (Platform.HasGamepadInput)
    {
      Sprite sprite = SteamManager.GetPrompt(Platform.ActiveControllerType, ActionType.MenuSecondary, false);
      if (sprite != null)
      {
        modePrompt.sprite = sprite;
      }
    }
  }

  private void Start()
  {
    // Assigned in Start, after Awake has built the list.
    mode.options = _modeOptions;
  }

  private void Awake()
  {
    _source = GetComponent<AudioSource>();
    _settings = Settings.Instance;
    _vertical = false;
    _mode = 0;
    _modeOptions = new List<TMP_Dropdown.OptionData>();
    for (int i = 0; i < world.modes.Length; i++)
    {
      TMP_Dropdown.OptionData data = new(world.modes[i].label);
      _modeOptions.Add(data);
    }
  }
}
