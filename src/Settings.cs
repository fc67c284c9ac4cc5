/*
 * Keeps one shared set of player settings, each field loaded in the constructor from PlayerPrefs
 * under the field's own name, so a renamed field loses its stored value. The field initializers
 * give the defaults that GetInt falls back to. Changes stay in memory until Save writes every
 * field back; booleans and enums are stored as ints.
 */
using UnityEngine;

/// <summary>
/// The player's settings, loaded from PlayerPrefs; a setting never stored keeps its default.
/// </summary>
public class Settings
{
  public static Settings Instance { get; } = new Settings();

  public SoundLevel Sound = SoundLevel.Full;
  public bool SoundMusic = true;
  public bool FullScreen = false;
  public bool Weather = true;
  public bool ShareScores = false;
  /// <summary>
  /// The default is Low on mobile and High elsewhere; the constructor then replaces it with any
  /// stored value.
  /// </summary>
  public QualityLevel RenderQuality = Platform.IsMobilePlatform() ? QualityLevel.Low : QualityLevel.High;
  public ThemeType Theme = ThemeType.Day;
  public bool TutorialSeen = false;

  public Settings()
  {
    // Enums are stored as their int, so Full is kept as 2 and read back by casting.
    Sound = (SoundLevel)PlayerPrefs.GetInt(nameof(Sound), (int)Sound);
    SoundMusic = GetBool(nameof(SoundMusic), SoundMusic);
    FullScreen = GetBool(nameof(FullScreen), FullScreen);
    Weather = GetBool(nameof(Weather), Weather);
    ShareScores = GetBool(nameof(ShareScores), ShareScores);
    RenderQuality = (QualityLevel)PlayerPrefs.GetInt(nameof(RenderQuality), (int)RenderQuality);
    Theme = (ThemeType)PlayerPrefs.GetInt(nameof(Theme), (int)Theme);
    TutorialSeen = GetBool(nameof(TutorialSeen), TutorialSeen);
  }

  /// <summary>
  /// Stores every setting in PlayerPrefs and applies the full screen setting.
  /// </summary>
  public void Save()
  {
    PlayerPrefs.SetInt(nameof(Sound), (int)Sound);
    SetBool(nameof(SoundMusic), SoundMusic);
    SetBool(nameof(FullScreen), FullScreen);
    SetBool(nameof(Weather), Weather);
    SetBool(nameof(ShareScores), ShareScores);
    PlayerPrefs.SetInt(nameof(RenderQuality), (int)RenderQuality);
    PlayerPrefs.SetInt(nameof(Theme), (int)Theme);
    SetBool(nameof(TutorialSeen), TutorialSeen);
    PlayerPrefs.Save();
    Screen.fullScreen = FullScreen;
  }

  private static bool GetBool(string key, bool value)
  {
    // A bool is stored as 1 or 0; any other stored int reads as false.
    return PlayerPrefs.GetInt(key, value ? 1 : 0) == 1;
  }

  private static void SetBool(string key, bool value)
  {
    PlayerPrefs.SetInt(key, value ? 1 : 0);
  }
}
