// The host's part for the game's user interface: builds the main menu and the shop panels as a
// scene would hold them, runs frames, delivers a few clicks and selections, and prints what the
// screen's texts show. Art is blank.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Set before any file is read: SaveData and Stats build their save.json and stats.json paths from
// persistentDataPath, so both files are looked up in the program's data folder.
Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");
Host.Build<EventSystem>();
// SteamManager's Awake records the instance that GetPrompt reads and sets Initialized from
// SteamAPI.Init, which Platform.CurrentAccount checks to choose a Steam or an anonymous account.
Host.Build<SteamManager>();

Theme Theme(string name, ThemeType type) => Host.Build<Theme>(t => { t.name = name; t.type = type; });
// Each mode gets two preview sprites, so the normal (0) and highlighted (1) slots both exist.
GameMode Mode(string name, string label, string description, bool money) => new GameMode { name = name, label = label, description = description, enableMoney = money, previews = new[] { new Sprite(), new Sprite() } };
// World.UpgradeCategories sizes its counts by the largest category plus one, so the categories 0,
// 1 and 1 used below give two counts.
Upgrade Card(string title, string description, int category, int coins, int lives) => new Upgrade { title = title, description = description, category = category, price = new UpgradePrice { coins = coins, lives = lives } };
CardUI[] Cards() => new[] { Host.Build<CardUI>(), Host.Build<CardUI>(), Host.Build<CardUI>() };
// Line breaks become spaces, so a two-line text such as a card's title prints on one console line.
string Texts(params TextMeshProUGUI[] texts) => string.Join(" | ", texts.Select(t => t.text.Replace("\n", " ")));
// The click goes through the EventSystem built above, so the button's onClick listeners run as
// they would for a pointer.
void Click(Button button) => button.OnPointerClick(new PointerEventData(EventSystem.current));
void Print(string line, params object[] args) => Console.WriteLine(line, args);

World world = Host.Build<World>(w =>
{
  w.modes = new[] { Mode("endless", "Endless", "Run as far as you can.", false), Mode("scavenger", "Scavenger", "Collect coins, buy upgrades.", true) };
  w.themes = new[] { Theme("Day", ThemeType.Day), Theme("Night", ThemeType.Night) };
  // Prices in coins and lives: Magnet 15 and 0, Spring 10 and 0, Armor 20 and 1.
  w.upgrades = new[] { Card("Magnet", "Pulls nuts in", 0, 15, 0), Card("Spring", "Higher bounces", 1, 10, 0), Card("Armor", "One more hit", 1, 20, 1) };
  (w.rerollPrice, w.lives) = (5, 3);
  // Three cards and three empty images, one of each per slot; World.OpenShop sizes Offered from
  // shop.cards.Length, so three cards are dealt.
  w.shop = Host.Build<ShopUI>(s => (s.cards, s.empties) = (Cards(), new[] { Host.Build<Image>(), Host.Build<Image>(), Host.Build<Image>() }), false);
  w.upgradesUI = Host.Build<UpgradeUI>(u => u.cards = Cards());
  // The round-over panel starts hidden, and EndRound shows it.
  w.roundOver = Host.Build<RoundOverUI>(r => r.gameObject.SetActive(false), false);
});
MainMenuUI menu = Host.Build<MainMenuUI>();
PlayUI play = Host.Build<PlayUI>(p => (p.world, p.mainMenu) = (world, menu));
ProgressUI progress = Host.Build<ProgressUI>(p =>
{
  p.world = world;
  p.tabs = Host.Build<TabUI>(t => t.tabs = new[] { Host.Build<ButtonUI>(), Host.Build<ButtonUI>(), Host.Build<ButtonUI>() });
  p.achievements = Host.Build<AchievementUI>(a =>
  {
    (a.world, a.rowPrefab) = (world, Host.Build<TextMeshProUGUI>());
    a.achievements = new[] { new Achievement { title = "Nut collector", stat = "nuts", target = 5000 }, new Achievement { title = "Marathon", stat = "games", target = 50 } };
  });
  p.scores = Host.Build<ScoreUI>(u => (u.rowPrefab, u.rowCount) = (Host.Build<ScoreRowUI>().gameObject, Scoreboard.PageSize));
});
SettingsUI settings = Host.Build<SettingsUI>(s => (s.world, s.mainMenu) = (world, menu));
// MainMenuUI.ButtonPage indexes pages and pageButtons with the same index, so both arrays must
// hold the same three entries in the same order.
menu.pages = new PageUI[] { play, progress, settings };
menu.pageButtons = new[] { Host.Build<ButtonUI>(), Host.Build<ButtonUI>(), Host.Build<ButtonUI>() };
for (int i = 0; i < menu.pages.Length; i++)
{
  // The copy gives each listener its own index; capturing i itself would leave every listener with
  // 3 after the loop, past the last page.
  int page = i;
  menu.pageButtons[i].button.onClick.AddListener(() => menu.ButtonPage(page));
}
// Tab 1 is wired to ButtonStats, which fills the stats and local scores read below.
progress.tabs.tabs[1].button.onClick.AddListener(progress.ButtonStats);
// The options follow QualityLevel's order, Low then High, so a dropdown value maps onto the enum
// value.
settings.quality.options = new[] { "Low", "High" }.Select(o => new TMP_Dropdown.OptionData(o)).ToList();
// Off, Partial, Full follows SoundLevel's order.
settings.sound.options = new[] { "Off", "Partial", "Full" }.Select(o => new TMP_Dropdown.OptionData(o)).ToList();
// With these listeners, setting theme.value and soundMusic.isOn below runs MenuTheme and
// ToggleMusic.
settings.theme.onValueChanged.AddListener(settings.MenuTheme);
settings.soundMusic.onValueChanged.AddListener(settings.ToggleMusic);
// Pages are assigned before the first frame because MainMenuUI.Update indexes pages[_page] to pass
// on orientation changes.
Host.Frame();

// ButtonPage(0) activates only the play page, toggles its button and calls SetPage(0, false) on
// it.
Click(menu.pageButtons[0].button);
Print("== Play: {0} ==", menu.subTitleText.text);
foreach (PlayUITile tile in play.tiles)
{
  Print("  {0}", Texts(tile.titleText, tile.descriptionText));
}
play.tiles[1].scale = new[] { 1f, 1.1f };
EventSystem.current.SetSelectedGameObject(play.tiles[1].gameObject);
Print("  selected: {0} (scale {1})", play.tiles[1].titleText.text, play.tiles[1].transform.localScale.x);

Click(menu.pageButtons[1].button);
Print("== Progress: achievements ==");
// Rows are the children that ConstructRows added under contents; each holds
// "title\nprogress/target", so without stats.json the first prints "Nut collector: 0/5000".
foreach (TextMeshProUGUI row in Enumerable.Range(0, progress.achievements.contents.childCount).Select(i => progress.achievements.contents.GetChild(i).GetComponent<TextMeshProUGUI>()))
{
  Print("  {0}", row.text.Replace("\n", ": "));
}
Click(progress.tabs.tabs[1].button);
Print("== Progress: local scores, {0} ==", world.modes[0].label);
Print("  games, longest: {0}; nuts, hits, bounces: {1}", Texts(progress.stats.statsText[0]), Texts(progress.stats.statsText[1]));
// Only the first five rows are printed; Stats.ScoresForMode pads a mode to PageSize (10) rows,
// with blanks where no score exists.
for (int i = 0; i < 5; i++)
{
  ScoreRowUI row = progress.scores.rowRoot.GetChild(i).GetComponent<ScoreRowUI>();
  Print("  {0}", Texts(row.rank, row.heading, row.score));
}

Click(menu.pageButtons[2].button);
Print("== Settings ==");
Print("  theme {0}, quality {1}, sound {2}, music {3}, weather {4}, share scores {5}", settings.theme.options[settings.theme.value].text, settings.quality.options[settings.quality.value].text, settings.sound.options[settings.sound.value].text, settings.soundMusic.isOn, settings.weather.isOn, settings.shareScores.isOn);
settings.theme.value = 1;
settings.soundMusic.isOn = !settings.soundMusic.isOn;
Print("  chose theme {0}: the world shows {1}; music playing: {2}", settings.theme.options[1].text, world.CurrentTheme.name, world.music.GetComponent<AudioSource>().isPlaying);

// Round 0 becomes 1 and money goes from 0 to 0 + 40 + 10 = 50; the shop then deals three cards,
// each picked by Random.Range.
world.EndRound(40, 10, false);
Print("== Round over: {0} ==", Texts(world.roundOver.title, world.roundOver.collectedText, world.roundOver.bonusText, world.roundOver.totalText));
ShopUI shop = world.shop;
Print("== Shop: {0}, money {1}, lives {2}, {3} ==", shop.title.text, shop.money.text, shop.lives.text, shop.rerollText.text.Replace("\n", " "));
foreach (CardUI card in shop.cards)
{
  Print("  {0} (${1}, {2} lives)", Texts(card.title, card.description), card.coins.text, card.lives.text);
}
// The card in slot 0 is random, so money left is 50 minus 15, 10 or 20, and Armor also takes one
// of the 3 lives.
shop.cards[0].button.onClick.AddListener(() => shop.ButtonPurchase(0));
Click(shop.cards[0].button);
Print("  bought the first card: money {0}, lives {1}, first slot empty: {2}", shop.money.text, shop.lives.text, shop.empties[0].gameObject.activeSelf);
world.upgradesUI.Reset();
// UpgradeCategories gives two counts here, with the bought upgrade counted under its own category.
Print("== Upgrades: {0}, per category {1} ==", world.upgradesUI.pageNumber.text, Texts(world.upgradesUI.categoryCounts));
shop.ButtonClose();
// Frames run after closing so that a timed hide can finish before the shop's active state is read.
Host.RunFrames(60);
Print("== Shop closed: {0} ==", !shop.gameObject.activeSelf);
