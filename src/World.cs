using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class World : MonoBehaviour
{
  [Header("Modes")]
  public GameMode[] modes = new GameMode[0];

  [Header("Themes")]
  public Theme[] themes = new Theme[0];
  public Music music = null;

  public Theme CurrentTheme => themes[0];
  public Upgrade[] ActiveUpgrades => new Upgrade[0];
  public int NumActiveUpgrades => 0;
  public int[] UpgradeCategories => new int[0];

  public void SetTheme(ThemeType type)
  {
  }

  public void ConfigureWeather()
  {
  }

  public IEnumerator ChangeScene(string scene, Image fadeImage, GameModeType mode, bool resume)
  {
    yield break;
  }

  public PurchaseResult PurchaseUpgrade(int index)
  {
    return PurchaseResult.Complete;
  }

  public bool RerollShopUpgrades()
  {
    return true;
  }

  public void CloseShopUpgrades()
  {
  }
}
