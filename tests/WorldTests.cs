/*
 * Tests World against the other parts of the game: scene loads started from the play page,
 * settings applied to themes, weather and music, shop purchases and rerolls, the round-over panel
 * and the bought-upgrades view. BuildWorld always supplies the endless and scavenger modes, and
 * tests add the pieces they need through its setup callback. Load builds a new World after a scene
 * change to read the mode and money that the next scene starts with.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : SceneTest
{
  public WorldTests()
  {
    // Every test here starts from the Day theme.
    Settings.Instance.Theme = ThemeType.Day;
  }

  private static World BuildWorld(Action<World> setup = null)
  {
    return Host.Build<World>(w =>
    {
      w.modes = new[] { Mode("endless"), Mode("scavenger") };
      setup?.Invoke(w);
    });
  }

  private static GameMode Mode(string name) => new GameMode { name = name, label = name, previews = new[] { new Sprite(), new Sprite() } };

  private static Upgrade Card(int coins, int lives, int category = 0) => new Upgrade { category = category, price = new UpgradePrice { coins = coins, lives = lives } };

  /// <summary>
  /// Five 0.05 s frames after the click, the scene is still Menu while the fade runs. Ten more
  /// frames let it switch, and a new World reports the mode it starts in.
  /// </summary>
  private static (string, GameModeType) Load(Action click, out World next)
  {
    SceneManager.LoadScene("Menu");
    click();
    Host.RunFrames(5, 0.05f);
    Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    Host.RunFrames(10, 0.05f);
    next = BuildWorld();
    return (SceneManager.GetActiveScene().name, next.Mode);
  }

  [Fact]
  public void PlayPageLoadsTheChosenModeOnceTheFadeEnds()
  {
    PlayUI play = Host.Build<PlayUI>(p => p.world = BuildWorld());
    SaveData.Instance.world = new SaveData.World { mode = GameModeType.Scavenger, money = 40, lives = 2 };
    Settings.Instance.TutorialSeen = false;
    // While the tutorial is unseen, even the scavenger button is expected to load Tutorial in
    // Endless.
    Assert.Equal(("Tutorial", GameModeType.Endless), Load(play.ButtonScavenger, out _));
    Settings.Instance.TutorialSeen = true;
    Assert.Equal(("Game", GameModeType.Endless), Load(play.ButtonEndless, out _));
    Assert.Equal(("Game", GameModeType.Scavenger), Load(play.ButtonScavenger, out World next));
    // A new scavenger game starts with zero money. Resume is expected to carry over the saved 40
    // money and 2 lives.
    Assert.Equal(0, next.money);
    Assert.Equal(("Game", GameModeType.Scavenger), Load(play.ButtonResume, out next));
    Assert.Equal((40, 2), (next.money, next.lives));
  }

  [Fact]
  public void SettingsPageReachesTheWorld()
  {
    Settings settings = Settings.Instance;
    (settings.Theme, settings.RenderQuality, settings.Weather, settings.SoundMusic) = (ThemeType.Night, QualityLevel.Low, true, true);
    Theme night = Host.Build<Theme>(t => { t.name = "Night"; t.type = ThemeType.Night; t.enabled = false; });
    Theme day = Host.Build<Theme>(t => t.name = "Day");
    World world = BuildWorld(w => w.themes = new[] { night, day });
    SettingsUI page = Host.Build<SettingsUI>(s => s.world = world);
    Host.Frame();
    // The disabled Night theme is left out of the options, so only "Day" is listed.
    Assert.Equal(new[] { "Day" }, page.theme.options.ConvertAll(o => o.text));
    Assert.True(night.gameObject.activeSelf);
    page.MenuTheme();
    Assert.Equal((false, true, day), (night.gameObject.activeSelf, day.gameObject.activeSelf, world.CurrentTheme));
    Assert.False(day.highQuality[0].activeSelf);
    page.quality.value = 1;
    page.MenuQuality();
    Assert.True(day.highQuality[0].activeSelf);
    Assert.True(day.weather.activeSelf);
    // On Android, low quality turns the weather off. Switching back to Linux keeps it off once the
    // weather toggle is cleared.
    Application.platform = RuntimePlatform.Android;
    page.quality.value = 0;
    page.MenuQuality();
    Assert.False(day.weather.activeSelf);
    Application.platform = RuntimePlatform.LinuxPlayer;
    page.weather.isOn = false;
    page.ToggleWeather();
    Assert.False(day.weather.activeSelf);
    AudioSource music = world.music.GetComponent<AudioSource>();
    Assert.True(music.isPlaying);
    page.soundMusic.isOn = false;
    page.ToggleMusic();
    Assert.False(music.isPlaying);
  }

  [Fact]
  public void ShopSellsRerollsAndCloses()
  {
    World world = BuildWorld(w =>
    {
      (w.money, w.lives, w.rerollPrice, w.upgrades) = (10, 3, 4, new[] { Card(6, 0) });
      w.shop = Host.Build<ShopUI>(s => (s.moneyTwitch, s.lifeTwitch) = (Frames(10f, 10f), Frames(10f, 10f)));
    });
    ShopUI shop = world.shop;
    world.OpenShop(ShopType.OpeningTown, false);
    shop.ButtonPurchase(0);
    Assert.Equal("4", shop.money.text);
    Assert.True(shop.empties[0].gameObject.activeSelf);
    Assert.False(shop.cards[0].gameObject.activeSelf);
    shop.ButtonPurchase(1);
    Host.RunFrames(2, 0.5f);
    Assert.NotEqual(0f, shop.moneyFrame.localEulerAngles.z);
    Assert.Equal(0f, shop.lifeFrame.localEulerAngles.z);
    Upgrade costly = Card(0, 5);
    world.upgrades = new[] { costly };
    // The reroll costs 4 of the 4 coins left. The new offer has an empty first slot and a 5-life
    // card, which the 3 lives can't pay for. So the life frame twitches, lives stay at "3", and no
    // money remains for another reroll.
    shop.ButtonReroll();
    Assert.Equal("0", shop.money.text);
    Assert.Equal(new[] { null, costly }, world.Offered);
    Assert.True(shop.empties[0].gameObject.activeSelf);
    shop.ButtonPurchase(1);
    Host.RunFrames(2, 0.5f);
    Assert.NotEqual(0f, shop.lifeFrame.localEulerAngles.z);
    Assert.Equal("3", shop.lives.text);
    Assert.False(world.RerollShopUpgrades());
    Assert.Equal(1, world.NumActiveUpgrades);
    shop.ButtonClose();
    Assert.False(shop.gameObject.activeSelf);
  }

  [Fact]
  public void RoundOverShowsTheEarningsThenTheShop()
  {
    World world = BuildWorld(w =>
    {
      (w.money, w.upgrades) = (3, new[] { Card(1, 0) });
      // Rows appear 0.1 s apart, so three 0.05 s frames are enough to show the second row.
      w.roundOver = Host.Build<RoundOverUI>(r => r.animateRowDelay = 0.1f);
    });
    RoundOverUI panel = world.roundOver;
    world.EndRound(12, 5, true);
    Assert.Equal(new[] { "Round 1", "$12", "$5", "$17" }, new[] { panel.title.text, panel.collectedText.text, panel.bonusText.text, panel.totalText.text });
    Assert.Equal((true, false), (panel.animateRows[0].gameObject.activeSelf, panel.animateRows[1].gameObject.activeSelf));
    Host.RunFrames(3, 0.05f);
    Assert.True(panel.animateRows[1].gameObject.activeSelf);
    Assert.Equal(("20", "Round 1"), (world.shop.money.text, world.shop.title.text));
    Assert.True(world.shop.gameObject.activeSelf);
  }

  [Fact]
  public void UpgradesViewPagesThroughTheBoughtCards()
  {
    World world = BuildWorld(w =>
    {
      (w.money, w.upgrades) = (100, new[] { Card(1, 0) });
      w.upgradesUI = Host.Build<UpgradeUI>(u =>
      {
        u.cards = new[] { Host.Build<CardUI>(), Host.Build<CardUI>(), Host.Build<CardUI>() };
        (u.textColorFilled, u.imageColorEmpty) = (Color.white, Color.white);
      });
    });
    // The shop is reopened before each even purchase, and each purchase takes slot i % 2. That
    // makes seven purchases of the 1-coin category-0 card.
    for (int i = 0; i < 7; i++)
    {
      if (i % 2 == 0)
      {
        world.OpenShop(ShopType.Round, false);
      }
      Assert.Equal(PurchaseResult.Complete, world.PurchaseUpgrade(i % 2));
    }
    // Two categories in the list let the view show a count for each: 7 for category 0 and 0 for
    // category 1.
    world.upgrades = new[] { Card(1, 0), Card(1, 0, 1) };
    UpgradeUI view = world.upgradesUI;
    view.Reset();
    // Three cards per page: the pages read "3/7", "6/7" and "7/7", and the last page shows one
    // card. PageRight from the end wraps back to "3/7", and PageLeft from there wraps to "7/7".
    Assert.Equal("3/7", view.pageNumber.text);
    Assert.True(view.cards[2].gameObject.activeSelf);
    view.PageRight();
    Assert.Equal("6/7", view.pageNumber.text);
    view.PageRight();
    Assert.Equal("7/7", view.pageNumber.text);
    Assert.Equal((true, false), (view.cards[0].gameObject.activeSelf, view.cards[1].gameObject.activeSelf));
    view.PageRight();
    Assert.Equal("3/7", view.pageNumber.text);
    view.PageLeft();
    Assert.Equal("7/7", view.pageNumber.text);
    Assert.Equal(("7", "0"), (view.categoryCounts[0].text, view.categoryCounts[1].text));
    Assert.Equal((view.textColorFilled, view.textColorEmpty), (view.categoryCounts[0].color, view.categoryCounts[1].color));
    Assert.Equal((view.imageColorFilled, view.imageColorEmpty), (view.categoryIcons[0].color, view.categoryIcons[1].color));
  }
}
