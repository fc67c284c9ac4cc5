/*
 * Runs the play page of the main menu. When the page opens, it shows a resume panel filled from
 * the saved world state if the save data is valid, and otherwise it shows the mode tiles for a new
 * game. The buttons start the world's scene-change coroutine. A new game goes to the tutorial
 * scene until the tutorial has been seen. Awake binds each tile to the game mode at the same index
 * in world.modes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayUI : PageUI
{
  [Header("Components")]
  public World world = null;
  public MainMenuUI mainMenu = null;
  public PlayUITile[] tiles = new PlayUITile[0];
  public GameObject resume = null;
  public ButtonUI resumeButton = null;
  public TextMeshProUGUI mode = null;
  public TextMeshProUGUI score = null;
  public TextMeshProUGUI lives = null;
  public TextMeshProUGUI coins = null;
  public Image coinsIcon = null;
  public Image cover = null;
  public Image fadeImage = null;

  private AudioSource _source = null;
  private Settings _settings = null;

  /// <summary>
  /// Returns false after giving focus to the resume button, and true when the new-game tiles are
  /// shown instead.
  /// </summary>
  public override bool SetPage(int page, bool navigation)
  {
    if (_settings.Sound == SoundLevel.Full)
    {
      _source.Play();
    }
    if (SaveData.Instance.valid)
    {
      ShowResume();
      // Cleared before the programmatic selection so that selection handlers reading this flag,
      // such as PlayUITile and RowUI, skip their select animation once.
      SelectionUtils.ShouldAnimate = false;
      EventSystem.current.SetSelectedGameObject(resumeButton.gameObject);
      return false;
    }
    else
    {
      ShowNewGame();
      return true;
    }
  }
  public override void UpdatePage(int amount, bool navigation)
  {
  }
  public override bool Navigate(Vector2 direction)
  {
    return false;
  }
  public override void Submit()
  {
  }
  public override void SecondaryAction()
  {
  }
  public override void TertiaryAction()
  {
  }
  public override bool RootNavigation()
  {
    return false;
  }
  public override bool UpdateOrientation(bool vertical)
  {
    return false;
  }

  public void ButtonEndless()
  {
    ChangeScene(GameModeType.Endless);
  }

  public void ButtonScavenger()
  {
    ChangeScene(GameModeType.Scavenger);
  }

  public void ButtonResume()
  {
    // Resumes in the saved mode and passes true, where new games from ChangeScene pass false.
    StartCoroutine(world.ChangeScene("Game", fadeImage, SaveData.Instance.world.mode, true));
  }

  public void ButtonNewGame()
  {
    if (_settings.Sound == SoundLevel.Full)
    {
      _source.Play();
    }
    ShowNewGame();
    // Moves focus to the first tile so navigation continues in the new-game view, which needs at
    // least one tile.
    EventSystem.current.SetSelectedGameObject(tiles[0].gameObject);
  }

  private void ShowResume()
  {
    foreach (PlayUITile tile in tiles)
    {
      tile.gameObject.SetActive(false);
    }
    resume.gameObject.SetActive(true);
    SaveData data = SaveData.Instance;
    // The saved mode enum is cast to an index, so the order of world.modes must match the
    // GameModeType values.
    GameMode mode = world.modes[(int)data.world.mode];
    this.mode.text = mode.label;
    // Preview index 1 is the same sprite a tile shows when it is selected.
    cover.sprite = mode.previews[1];
    mainMenu.subTitleText.text = "Resume Game";
    score.text = string.Format("{0}", data.world.score);
    lives.text = string.Format("{0}", data.world.lives);
    // Coins text is only refreshed when money is enabled, because the label and icon are hidden
    // otherwise.
    if (mode.enableMoney)
    {
      coins.text = string.Format("{0}", data.world.money);
    }
    coins.gameObject.SetActive(mode.enableMoney);
    coinsIcon.gameObject.SetActive(mode.enableMoney);
  }

  private void ShowNewGame()
  {
    foreach (PlayUITile tile in tiles)
    {
      tile.gameObject.SetActive(true);
    }
    resume.gameObject.SetActive(false);
    mainMenu.subTitleText.text = "New Game";
  }

  private void ChangeScene(GameModeType mode)
  {
    if (_settings.TutorialSeen)
    {
      StartCoroutine(world.ChangeScene("Game", fadeImage, mode, false));
    }
    else
    {
      // Until the tutorial has been seen, any mode choice leads to the Tutorial scene with
      // Endless.
      StartCoroutine(world.ChangeScene("Tutorial", fadeImage, GameModeType.Endless, false));
    }
  }

  private void Awake()
  {
    _source = GetComponent<AudioSource>();
    _settings = Settings.Instance;
    // Tile i gets world.modes[i], so world.modes needs at least as many entries as tiles.
    for (int i = 0; i < tiles.Length; i++)
    {
      tiles[i].SetGameMode(world.modes[i]);
    }
  }
}
