using UnityEngine;

public class Theme : MonoBehaviour
{
  public ThemeType type = ThemeType.Day;
  public Sprite cover = null;

  public Sprite Cover()
  {
    return cover;
  }
}
