public class Settings
{
  public static Settings Instance { get; } = new Settings();

  public SoundLevel Sound = SoundLevel.Full;
  public bool SoundMusic = true;
  public bool FullScreen = false;
  public bool Weather = true;
  public bool ShareScores = false;
  public QualityLevel RenderQuality = QualityLevel.High;
  public ThemeType Theme = ThemeType.Day;
  public bool TutorialSeen = false;

  public void Save()
  {
  }
}
