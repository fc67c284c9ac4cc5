/*
 * Exercises the menu widgets: routing in MainMenuUI, ProgressUI's tabs with achievements, stats
 * and leaderboard, TabUI animation and sound, and ShopUI cards. LogPage records every PageUI call
 * as text, so a test can check which page got each input and in what order. Progress assembles a
 * ProgressUI with three tabs, three achievements and a ten-row score list over the two modes from
 * ModesWorld. It wires the mode dropdown and runs a frame so the page initialises.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : SceneTest
{
  /// <summary>
  /// Each override appends a line such as "nav -1" or "page 1 True". The log shows exactly which
  /// calls reached the page, with their arguments, in order.
  /// </summary>
  private class LogPage : PageUI
  {
    public List<string> log = new List<string>();
    public override bool SetPage(int page, bool navigation) { log.Add($"set {page} {navigation}"); return true; }
    public override void UpdatePage(int amount, bool navigation) => log.Add($"page {amount} {navigation}");
    public override bool Navigate(Vector2 direction) { log.Add($"nav {direction.y}"); return true; }
    public override void Submit() => log.Add("submit");
    public override void SecondaryAction() => log.Add("secondary");
    public override void TertiaryAction() => log.Add("tertiary");
    public override bool RootNavigation() => true;
    public override bool UpdateOrientation(bool vertical) { log.Add($"vertical {vertical}"); return true; }
  }

  private static readonly Vector2 Up = new Vector2(0f, 1f), Down = new Vector2(0f, -1f);
  /// <summary>
  /// Black, so a reached achievement can be told apart from the white of an unreached one.
  /// </summary>
  private static readonly Color Reached = new Color(0f, 0f, 0f);

  /// <summary>
  /// Only the second mode has a label, which the stats dropdown is expected to show as "Hunt".
  /// </summary>
  private static World ModesWorld() => Host.Build<World>(w => w.modes = new[] { new GameMode { name = "endless" }, new GameMode { name = "scavenger", label = "Hunt" } });

  /// <summary>
  /// One 20-degree angle over 0.2 s, so a tab opened by navigation shows a visible turn after a
  /// 0.05 s frame.
  /// </summary>
  private static ButtonUI Tab() => Host.Build<ButtonUI>(b => { b.animationAngles = new[] { 20f }; b.animationTime = 0.2f; });

  private ProgressUI Progress()
  {
    World world = ModesWorld();
    ProgressUI page = Host.Build<ProgressUI>(p =>
    {
      p.world = world;
      p.tabs = Host.Build<TabUI>(t => t.tabs = new[] { Tab(), Tab(), Tab() });
      p.achievements = Host.Build<AchievementUI>(a =>
      {
        a.world = world;
        a.rowPrefab = Host.Build<TextMeshProUGUI>();
        a.rowHeight = 10f;
        a.viewHeight = 20f;
        a.rowReached = Reached;
        // With rows 10 high in a 20-high view, the achievement list scrolls. The third achievement
        // is left empty.
        a.achievements = new[] { new Achievement { title = "Games", stat = "games", target = 5 }, new Achievement { title = "Nuts", stat = "nuts", target = 100 }, new Achievement() };
      });
      p.scores = Host.Build<ScoreUI>(s => { s.rowPrefab = Host.Build<ScoreRowUI>().gameObject; s.rowCount = Scoreboard.PageSize; });
    });
    page.mode.onValueChanged.AddListener(page.MenuMode);
    Host.Frame();
    return page;
  }

  private static bool Toggled(ButtonUI button) => button.toggledImage.gameObject.activeSelf;

  [Fact]
  public void PageButtonOpensItsPageAndTheInputsReachIt()
  {
    LogPage[] pages = { Host.Build<LogPage>(), Host.Build<LogPage>() };
    MainMenuUI menu = Host.Build<MainMenuUI>(m => m.pages = pages);
    Host.Frame();
    // Opening page 1 hides page 0 and toggles only page 1's button. Page 0's log stays empty
    // because no input reaches a closed page.
    menu.ButtonPage(1);
    Assert.False(pages[0].gameObject.activeSelf);
    Assert.True(pages[1].gameObject.activeSelf);
    Assert.False(Toggled(menu.pageButtons[0]));
    Assert.True(Toggled(menu.pageButtons[1]));
    menu.Navigate(Down);
    menu.Submit();
    menu.SecondaryAction();
    menu.TertiaryAction();
    menu.PageLeft();
    menu.PageRight();
    // A 600-wide frame switches the layout to vertical, the last "vertical True" entry. The width
    // is then restored to 1920.
    Screen.width = 600;
    Host.Frame();
    Screen.width = 1920;
    Assert.Empty(pages[0].log);
    // PageLeft and PageRight arrive as UpdatePage(-1, true) and UpdatePage(1, true), after the
    // orientation and SetPage(0, false) calls made when the page opened.
    Assert.Equal(new[] { "vertical False", "set 0 False", "nav -1", "submit", "secondary", "tertiary", "page -1 True", "page 1 True", "vertical True" }, pages[1].log);
  }

  [Fact]
  public void ProgressTabsShowTheirPanelsAndPageLeftWraps()
  {
    ProgressUI page = Progress();
    page.ButtonStats();
    Assert.True(Toggled(page.tabs.tabs[1]));
    Assert.False(page.achievements.gameObject.activeSelf);
    Assert.True(page.stats.gameObject.activeSelf);
    Assert.False(page.scores.scrollFrame[0].activeSelf);
    page.ButtonLeaderboard();
    Assert.False(page.stats.gameObject.activeSelf);
    Assert.True(page.scores.scrollFrame[0].activeSelf);
    page.ButtonAchievements();
    Assert.True(page.achievements.gameObject.activeSelf);
    Assert.False(page.scores.gameObject.activeSelf);
    // From the first tab, UpdatePage(-1) wraps to the third tab.
    page.UpdatePage(-1, true);
    Assert.True(Toggled(page.tabs.tabs[2]));
    Assert.False(Toggled(page.tabs.tabs[0]));
  }

  [Fact]
  public void UpAndDownScrollTheAchievementsAndTurnTheLeaderboardPages()
  {
    ProgressUI page = Progress();
    page.ButtonAchievements();
    page.Navigate(Down);
    page.Navigate(Down);
    Assert.Equal(10f, page.achievements.contents.anchoredPosition.y);
    page.Navigate(Up);
    Assert.Equal(0f, page.achievements.contents.anchoredPosition.y);
    page.ButtonLeaderboard();
    HighScore[] full = new HighScore[Scoreboard.PageSize];
    for (int i = 0; i < full.Length; i++)
    {
      full[i] = new HighScore { score = 100 - i, time = 1 };
    }
    // A full page of PageSize scores enables the down arrow. After Navigate(Down) it is expected
    // to be disabled.
    page.scores.ScoreboardLoadSuccess(full, 0);
    Assert.True(page.scores.scrollDown[0].button.interactable);
    page.Navigate(Down);
    Assert.False(page.scores.scrollDown[0].button.interactable);
    // An empty page at index 1 enables the up arrow, and Navigate(Up) is then expected to disable
    // it.
    page.scores.ScoreboardLoadSuccess(new HighScore[0], 1);
    Assert.True(page.scores.scrollUp[0].button.interactable);
    page.Navigate(Up);
    Assert.False(page.scores.scrollUp[0].button.interactable);
  }

  [Fact]
  public void AchievementsSumTheModesAndTheModeChoiceRefillsTheTab()
  {
    Directory.CreateDirectory(dataPath);
    // The achievements add up stats across both modes. Games 3 + 4 = 7 is shown capped as "5/5" in
    // the reached colour. Nuts 60 + 30 = 90 shows "90/100" in white.
    File.WriteAllText(Path.Combine(dataPath, "stats.json"), "{\"modes\":[{\"name\":\"endless\",\"stats\":{\"games\":3,\"nuts\":60},\"scores\":[]},{\"name\":\"scavenger\",\"stats\":{\"games\":4,\"nuts\":30},\"scores\":[]}]}");
    ProgressUI page = Progress();
    page.ButtonAchievements();
    RectTransform contents = page.achievements.contents;
    TextMeshProUGUI[] rows = { contents.GetChild(0).GetComponent<TextMeshProUGUI>(), contents.GetChild(1).GetComponent<TextMeshProUGUI>() };
    Assert.Equal("Games\n5/5", rows[0].text);
    Assert.Equal(Reached, rows[0].color);
    Assert.Equal("Nuts\n90/100", rows[1].text);
    Assert.Equal(Color.white, rows[1].color);
    page.ButtonStats();
    Assert.Equal("Hunt", page.mode.options[1].text);
    Assert.StartsWith("3\n", page.stats.statsText[0].text);
    // Choosing mode 1 refills the stats tab with scavenger's 4 games.
    page.mode.value = 1;
    Assert.StartsWith("4\n", page.stats.statsText[0].text);
  }

  [Fact]
  public void OnlyTheOpenTabIsToggledAndItAnimatesWhenNavigatedTo()
  {
    TabUI tabs = Host.Build<TabUI>(t => t.tabs = new[] { Tab(), Tab() });
    // Opening a tab with navigation false leaves it still. With navigation true, it is expected to
    // turn.
    tabs.SetPage(1, false);
    Host.Frame(0.05f);
    Assert.Equal(0f, tabs.tabs[1].transform.localEulerAngles.z);
    tabs.SetPage(0, true);
    Host.Frame(0.05f);
    Assert.True(Toggled(tabs.tabs[0]));
    Assert.False(Toggled(tabs.tabs[1]));
    Assert.True(tabs.tabs[0].transform.localEulerAngles.z > 0f);
    AudioSource source = tabs.tabs[0].GetComponent<AudioSource>();
    // At Partial sound the tab's Animate plays nothing. At Full it plays once.
    Settings.Instance.Sound = SoundLevel.Partial;
    tabs.tabs[0].Animate(false, true);
    Assert.Equal(0, source.played);
    Settings.Instance.Sound = SoundLevel.Full;
    tabs.tabs[0].Animate(false, true);
    Assert.Equal(1, source.played);
  }

  [Fact]
  public void ShopCardsShowTheirUpgradeAndSelectionSkipsEmptySlots()
  {
    ShopUI shop = Host.Build<ShopUI>(s =>
    {
      // Only the third card has a reroll twitch: 8 degrees over 0.1 s.
      s.cards = new[] { Host.Build<CardUI>(), Host.Build<CardUI>(), Host.Build<CardUI>(c => c.rerollTwitch = Frames(8f, 0.1f)) };
      s.empties = new[] { Host.Build<Image>(), Host.Build<Image>(), Host.Build<Image>() };
    });
    shop.Configure(ModesWorld());
    Sprite cover = new Sprite();
    for (int i = 0; i < 3; i++)
    {
      // Only the third card gets true as the last argument. After four 0.05 s frames its twitch is
      // expected to rest at 8.
      shop.SetCard(i, new Upgrade { title = "Magnet", description = "Pulls" }, cover, new UpgradePrice { coins = 30 }, i == 2);
    }
    // Replacing card 1's price with one life shows "0" coins and "1" life.
    shop.SetCardPrice(1, new UpgradePrice { lives = 1 });
    CardUI card = shop.cards[1];
    Assert.Same(cover, card.cover.sprite);
    Assert.Equal("Magnet Pulls 0 1", string.Join(" ", card.title.text, card.description.text, card.coins.text, card.lives.text));
    Host.RunFrames(4, 0.05f);
    Assert.Equal(8f, shop.cards[2].transform.localEulerAngles.z);
    // After slot 2 is made empty, SelectAndClear(false) selects card 0 and SelectAndClear(true)
    // selects card 1.
    shop.SetEmpty(2);
    shop.SelectAndClear(false);
    Assert.Same(shop.cards[0].gameObject, EventSystem.current.currentSelectedGameObject);
    shop.SelectAndClear(true);
    Assert.Same(card.gameObject, EventSystem.current.currentSelectedGameObject);
  }
}
