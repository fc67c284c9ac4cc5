/*
 * Checks SettingsUI against Settings.Instance and the files in the data folder. The constructor
 * puts every setting into a known non-default state and signs in anonymously. Page builds a World
 * with Day and Night themes and wires each control's onValueChanged to its handler, so assigning a
 * control's value in a test runs the handler. It then runs one frame so the page loads its
 * controls from the settings. Creating a new Settings reads back what was stored, which shows
 * whether a change was persisted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
  /// <summary>
  /// A shared singleton. The constructor overwrites every field the tests read, so each test starts
  /// from the same values.
  /// </summary>
  private readonly Settings _s = Settings.Instance;

  public SettingsTests()
  {
    _s.Sound = SoundLevel.Partial;
    _s.SoundMusic = false;
    _s.FullScreen = true;
    _s.Weather = true;
    _s.ShareScores = true;
    _s.RenderQuality = QualityLevel.High;
    _s.Theme = ThemeType.Night;
    // Starting anonymous gives the name test an unauthenticated account to edit.
    SignIn(null);
  }

  private static void SignIn(string user)
  {
    Environment.SetEnvironmentVariable("STEAM_USER", user);
    Host.Build<SteamManager>();
    Host.Frame();
    // Cleared after the frame so that later builds and tests don't sign in as this user.
    Environment.SetEnvironmentVariable("STEAM_USER", null);
  }

  private SettingsUI Page()
  {
    World world = Host.Build<World>(w => w.themes = new[] { Host.Build<Theme>(t => t.name = "Day"), Host.Build<Theme>(t => { t.name = "Night"; t.type = ThemeType.Night; }) });
    SettingsUI ui = Host.Build<SettingsUI>(p => p.world = world);
    ui.quality.onValueChanged.AddListener(ui.MenuQuality);
    ui.sound.onValueChanged.AddListener(ui.MenuSound);
    ui.theme.onValueChanged.AddListener(ui.MenuTheme);
    ui.weather.onValueChanged.AddListener(ui.ToggleWeather);
    ui.fullscreen.onValueChanged.AddListener(ui.ToggleFullscreen);
    ui.soundMusic.onValueChanged.AddListener(ui.ToggleMusic);
    ui.shareScores.onValueChanged.AddListener(ui.ToggleSharing);
    // The frame lets the page fill its controls from Settings.Instance.
    Host.Frame();
    return ui;
  }

  [Fact]
  public void ControlsShowAndStoreTheSettings()
  {
    SettingsUI ui = Page();
    // High quality, Partial sound and the Night theme are each expected at index 1 of their
    // dropdowns.
    Assert.Equal(new[] { 1, 1, 1 }, new[] { ui.quality.value, ui.sound.value, ui.theme.value });
    Assert.Equal("Night", ui.theme.options[1].text);
    Assert.Equal(new[] { true, false, true, true }, new[] { ui.fullscreen.isOn, ui.soundMusic.isOn, ui.weather.isOn, ui.shareScores.isOn });

    ui.quality.value = 0;
    ui.sound.value = 2;
    ui.theme.value = 0;
    ui.weather.isOn = false;
    ui.fullscreen.isOn = false;
    ui.soundMusic.isOn = true;
    // Checks both the singleton and a freshly loaded Settings, so the changes are expected to be
    // stored and not only held in memory.
    foreach (Settings s in new[] { _s, new Settings() })
    {
      Assert.Equal((QualityLevel.Low, SoundLevel.Full, ThemeType.Day), (s.RenderQuality, s.Sound, s.Theme));
      Assert.Equal((false, false, true), (s.Weather, s.FullScreen, s.SoundMusic));
    }
    Assert.False(Screen.fullScreen);
  }

  [Fact]
  public void LowQualityOnMobileTurnsWeatherOffUntilHighAgain()
  {
    Application.platform = RuntimePlatform.Android;
    SettingsUI ui = Page();
    Assert.False(ui.fullscreenRow.activeSelf);
    ui.quality.value = 0;
    // On Android at low quality, the weather toggle is forced off and locked. The stored Weather
    // value stays true, so raising the quality restores the toggle.
    Assert.False(ui.weather.isOn || ui.weather.interactable);
    Assert.True(_s.Weather);
    ui.quality.value = 1;
    Assert.True(ui.weather.isOn && ui.weather.interactable);
  }

  [Fact]
  public void PortraitOnMobilePutsTheRightPanelOneRowBelowTheLeft()
  {
    Application.platform = RuntimePlatform.Android;
    SettingsUI ui = Page();
    ui.rowHeight = 40;
    ui.mobileOffset = 10;
    ui.UpdateOrientation(true);
    // With rowHeight 40 and mobileOffset 10, the left panel sits at 10 and the right panel one row
    // lower, at 10 - 40 = -30.
    Assert.Equal((10f, -30f), (ui.settingsLeft.anchoredPosition.y, ui.settingsRight.anchoredPosition.y));
  }

  [Fact]
  public void SharingOffOpensTheResetModal()
  {
    SettingsUI ui = Page();
    GameObject modal = ui.mainMenu.modals[(int)MainMenuUIModal.Reset];
    modal.SetActive(false);
    ui.shareScores.isOn = false;
    Assert.True(modal.activeSelf);
    // Turning sharing off opens the Reset modal and also stores false.
    Assert.False(new Settings().ShareScores);
  }

  [Fact]
  public void NameIsEditableOnlyWhenAnonymous()
  {
    Platform.SetDisplayName("Ann");
    SettingsUI ui = Page();
    Assert.Equal("Ann", ui.nameEdit.text);
    Assert.False(ui.nameText.gameObject.activeSelf);
    ui.nameEdit.text = "Bob";
    ui.InputName();
    Account account = Platform.CurrentAccount();
    // Renaming the anonymous account keeps its ID and leaves it unauthenticated.
    Assert.Equal(("Bob", false, account.ID), (account.Name, account.Authenticated, Platform.CurrentAccount().ID));

    SignIn("Sam");
    ui = Page();
    // A Steam account hides the edit field and shows the name as text, with the Steam icon.
    Assert.False(ui.nameEdit.gameObject.activeSelf);
    Assert.Equal("Sam", ui.nameText.text);
    Assert.Same(ui.platformIcons[(int)AccountType.Steam], ui.nameIcon.sprite);
    Assert.True(Platform.CurrentAccount().Authenticated);
  }

  [Fact]
  public void DefaultsAndTheSavedGameComeFromTheDataFolder()
  {
    // On iPhone a fresh Settings is expected to default to no sharing and low quality. Without
    // save.json the save is invalid. The written save's mode 1 reads back as Scavenger.
    Application.platform = RuntimePlatform.IPhonePlayer;
    Settings fresh = new Settings();
    Assert.False(fresh.ShareScores);
    Assert.Equal(QualityLevel.Low, fresh.RenderQuality);
    Assert.False(new SaveData().valid);
    Directory.CreateDirectory(dataPath);
    File.WriteAllText(Path.Combine(dataPath, "save.json"), "{\"mode\":1,\"score\":5,\"lives\":2,\"money\":9}");
    SaveData data = new SaveData();
    Assert.True(data.valid);
    Assert.Equal((GameModeType.Scavenger, 5, 2, 9), (data.world.mode, data.world.score, data.world.lives, data.world.money));
  }
}
