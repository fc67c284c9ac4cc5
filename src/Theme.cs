using UnityEngine;

/// <summary>
/// A look of the scene: the cover that upgrade cards show, the parts shown only at high render
/// quality, and its weather.
/// </summary>
public class Theme : MonoBehaviour
{
  [Header("Theme")]
  public ThemeType type = ThemeType.Day;
  public Sprite cover = null;

  [Header("Parts")]
  public GameObject[] highQuality = new GameObject[0];
  public GameObject weather = null;

  public Sprite Cover()
  {
    return cover;
  }

  public void SetQuality(QualityLevel quality)
  {
    foreach (GameObject part in highQuality)
    {
      part.SetActive(quality == QualityLevel.High);
    }
  }

  public void SetWeather(bool show)
  {
    weather.SetActive(show);
  }
}
