/*
 * Checks the play, stats and scores tabs and the controller prompts, each in the fresh scene that
 * SceneTest sets up. Each test seeds state in one of two ways: through SaveData.Instance, or by
 * writing stats.json into the per-test data folder before the UI reads it. It then builds the
 * components with Host.Build and asserts on their texts, sprites, font styles and active flags.
 * The prompt test also sets the joystick names and moves the EventSystem selection, to check which
 * sprite set each prompt shows.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using Xunit;

public class MenuPagesTests : SceneTest
{
  /// <summary>
  /// One endless mode whose four local scores are stored out of order (300, 900, 500, 700), so the
  /// scores test can see them sorted. The first score carries an empty name and the others carry
  /// none. The stats feed the stats test: longest 125 is expected as "02:05", which is 2 minutes
  /// and 5 seconds.
  /// </summary>
  private const string StatsJson = "{\"modes\":[{\"name\":\"endless\",\"stats\":{\"games\":3,\"longest\":125,\"nuts\":1200,\"hits\":4,\"bounces\":7},\"scores\":[{\"score\":300,\"name\":\"\",\"time\":1699963200},{\"score\":900,\"time\":1699963200},{\"score\":500,\"time\":1699963200},{\"score\":700,\"time\":1699963200}]}]}";

  /// <summary>
  /// The money flag picks both the label ("Hunt" or "Run") and enableMoney. The two previews let
  /// the play page test tell which preview it shows as the cover.
  /// </summary>
  private static GameMode Mode(bool money) => new GameMode { label = money ? "Hunt" : "Run", enableMoney = money, previews = new[] { new Sprite(), new Sprite() } };

  private void WriteStats()
  {
    // dataPath is new for every test and may not exist yet, and File.WriteAllText throws if the
    // folder is missing. SceneTest's Dispose deletes the folder afterwards.
    Directory.CreateDirectory(dataPath);
    File.WriteAllText(Path.Combine(dataPath, "stats.json"), StatsJson);
  }

  [Fact]
  public void PlayPageResumesASavedGameOrOffersNewOnes()
  {
    World world = Host.Build<World>(w => w.modes = new[] { Mode(false), Mode(true) });
    PlayUI ui = Host.Build<PlayUI>(p => p.world = world);
    SaveData.Instance.valid = true;
    SaveData.Instance.world = new SaveData.World { mode = GameModeType.Scavenger, score = 1200, lives = 2, money = 35 };
    // With a valid save, SetPage is expected to return false and to fill the resume panel from the
    // saved world. A Scavenger save maps to modes[1], so the texts read "Hunt" and the cover is
    // that mode's second preview.
    Assert.False(ui.SetPage(0, false));
    Assert.Equal(new[] { "Hunt", "1200", "2", "35" }, new[] { ui.mode.text, ui.score.text, ui.lives.text, ui.coins.text });
    Assert.Same(world.modes[1].previews[1], ui.cover.sprite);
    Assert.True(ui.coinsIcon.gameObject.activeSelf && !ui.tiles[0].gameObject.activeSelf);

    // An Endless save belongs to the mode without money, so both the coin count and its icon are
    // hidden.
    SaveData.Instance.world.mode = GameModeType.Endless;
    ui.SetPage(0, false);
    Assert.Equal("Run", ui.mode.text);
    Assert.False(ui.coins.gameObject.activeSelf || ui.coinsIcon.gameObject.activeSelf);

    SaveData.Instance.valid = false;
    // Without a valid save, SetPage returns true and shows the new-game tiles in place of the
    // resume panel.
    Assert.True(ui.SetPage(0, false));
    Assert.Equal("New Game", ui.mainMenu.subTitleText.text);
    Assert.True(ui.tiles[1].gameObject.activeSelf && !ui.resume.activeSelf);
  }

  [Fact]
  public void StatsTabShowsTheModesStats()
  {
    StatsUI ui = Host.Build<StatsUI>();
    ui.FillStats("endless");
    // Before stats.json exists, the expected stats are zero games and a zero duration.
    Assert.Equal("0\n00:00", ui.statsText[0].text);
    WriteStats();
    ui.FillStats("endless");
    Assert.Equal("3\n02:05", ui.statsText[0].text);
    // The comma in "1,200" comes from the invariant culture that SceneTest installs.
    Assert.Equal("1,200\n4\n7", ui.statsText[1].text);
  }

  [Fact]
  public void LocalScoresRankBestFirstAndBoldTheTopThree()
  {
    WriteStats();
    // rowCount of Scoreboard.PageSize gives ten rows. The four stored scores fill the first four
    // rows, and rows 4 to 9 are expected to show "--".
    ScoreUI ui = Host.Build<ScoreUI>(s => { s.rowPrefab = Host.Build<ScoreRowUI>().gameObject; s.rowCount = Scoreboard.PageSize; });
    ui.FillScoresLocal("endless");
    ScoreRowUI[] rows = Enumerable.Range(0, ui.rowRoot.childCount).Select(i => ui.rowRoot.GetChild(i).GetComponent<ScoreRowUI>()).ToArray();
    // Ranked best first, the order is 900, 700, 500, 300. Row 0 is rank 1 with 900, and row 3 is
    // rank 4 with 300.
    Assert.Equal(new[] { "1", "Nov 14, 2023", "900" }, new[] { rows[0].rank.text, rows[0].heading.text, rows[0].score.text });
    Assert.Equal(new[] { "4", "300", "--", "--" }, new[] { rows[3].rank.text, rows[3].score.text, rows[4].rank.text, rows[9].heading.text });
    // Only the top three are bold: row 2 (500) keeps Bold with SmallCaps, and row 3 (300) has
    // SmallCaps alone.
    Assert.Equal(FontStyles.Bold | FontStyles.SmallCaps, rows[2].score.fontStyle);
    Assert.Equal(FontStyles.SmallCaps, rows[3].score.fontStyle);
  }

  [Theory]
  [InlineData("Xbox Wireless Controller", ControllerType.Xbox)]
  [InlineData("Sony DualSense", ControllerType.PlayStation)]
  [InlineData("", null)]
  public void PromptsShowTheConnectedControllersSprites(string joystick, ControllerType? controller)
  {
    // Three prompt sets, indexed below by the ControllerType cast to int. Each set holds five
    // sprites, indexed by ActionType.
    SteamManager.PromptSet[] sets = new SteamManager.PromptSet[3];
    for (int i = 0; i < 3; i++)
    {
      sets[i] = new SteamManager.PromptSet { prompts = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() } };
    }
    Host.Build<SteamManager>(m => m.controllers = sets);
    // The first joystick slot is empty and the second holds the name under test. The empty third
    // case is expected to match no controller, so every prompt stays hidden.
    Input.joysticks = new[] { "", joystick };
    RowUI row = Host.Build<RowUI>();
    TabUI tab = Host.Build<TabUI>();
    PlayUITile tile = Host.Build<PlayUITile>(t => { t.showPrompt = ButtonUIPrompt.Indicator; t.action = ActionType.MenuSecondary; }, false);
    // The game mode is given to the tile before the tile is activated.
    tile.SetGameMode(Mode(false));
    tile.gameObject.SetActive(true);
    bool shown = controller != null;
    EventSystem.current.SetSelectedGameObject(row.gameObject);
    Assert.Equal(shown, row.prompt.gameObject.activeSelf);
    tab.SetPage(0, false);
    EventSystem.current.SetSelectedGameObject(tile.gameObject);
    Assert.Equal(new[] { shown, shown }, new[] { tab.leftPrompt.gameObject.activeSelf, tile.prompt.gameObject.activeSelf });
    if (shown)
    {
      // The expected sprites come from the detected controller's set. The row shows MenuSelect,
      // the tab's left prompt shows MenuPageLeft, and the tile shows the action it was given.
      Sprite[] set = sets[(int)controller].prompts;
      Assert.Equal(new[] { set[(int)ActionType.MenuSelect], set[(int)ActionType.MenuPageLeft], set[(int)ActionType.MenuSecondary] }, new[] { row.prompt.sprite, tab.leftPrompt.sprite, tile.prompt.sprite });
    }
  }
}
