using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene's world: its modes and themes, the change to the next scene, and the shop between
/// rounds (money, lives, the offered and the bought upgrades).
/// </summary>
public class World : MonoBehaviour
{
  [Header("Modes")]
  public GameMode[] modes = new GameMode[0];

  [Header("Themes")]
  public Theme[] themes = new Theme[0];
  public Music music = null;

  [Header("Scene")]
  public float fadeTime = 0.5f;

  [Header("Shop")]
  public ShopUI shop = null;
  public UpgradeUI upgradesUI = null;
  public RoundOverUI roundOver = null;
  /// <summary>
  /// The upgrades that the shop deals its cards from.
  /// </summary>
  public Upgrade[] upgrades = new Upgrade[0];
  public int rerollPrice = 0;
  public int money = 0;
  public int lives = 0;
  public int round = 0;

  // Handed on by ChangeScene to the World of the scene it loads.
  private static GameModeType _nextMode = GameModeType.Endless;
  private static bool _nextResume = false;

  private Settings _settings = null;
  private List<Upgrade> _active = null;

  public GameModeType Mode { get; private set; }
  public Theme CurrentTheme { get; private set; }
  /// <summary>
  /// The upgrade on each of the shop's cards; null where the card was bought.
  /// </summary>
  public Upgrade[] Offered { get; private set; }
  public int NumActiveUpgrades => _active.Count;

  /// <summary>
  /// The bought upgrades, padded with null to whole pages of three.
  /// </summary>
  public Upgrade[] ActiveUpgrades
  {
    get
    {
      Upgrade[] padded = new Upgrade[System.Math.Max(1, (_active.Count + 2) / 3) * 3];
      _active.CopyTo(padded);
      return padded;
    }
  }

  /// <summary>
  /// The bought upgrades counted per category, one count for each category on offer.
  /// </summary>
  public int[] UpgradeCategories
  {
    get
    {
      int num_categories = 0;
      foreach (Upgrade upgrade in upgrades)
      {
        num_categories = System.Math.Max(num_categories, upgrade.category + 1);
      }
      int[] counts = new int[num_categories];
      foreach (Upgrade upgrade in _active)
      {
        counts[upgrade.category]++;
      }
      return counts;
    }
  }

  /// <summary>
  /// Shows the themes of that type and hides the others, each with its parts for the render
  /// quality and its weather.
  /// </summary>
  public void SetTheme(ThemeType type)
  {
    foreach (Theme theme in themes)
    {
      theme.gameObject.SetActive(theme.type == type);
      theme.SetQuality(_settings.RenderQuality);
      if (theme.type == type)
      {
        CurrentTheme = theme;
      }
    }
    ConfigureWeather();
  }

  /// <summary>
  /// Shows the weather when it is on, except at low quality on a mobile platform.
  /// </summary>
  public void ConfigureWeather()
  {
    bool weather = _settings.Weather && !(Platform.IsMobilePlatform() && _settings.RenderQuality == QualityLevel.Low);
    foreach (Theme theme in themes)
    {
      theme.SetWeather(weather);
    }
  }

  /// <summary>
  /// Fades the image in over fadeTime, then loads the scene, handing it the mode and whether the
  /// saved game resumes.
  /// </summary>
  public IEnumerator ChangeScene(string scene, Image fadeImage, GameModeType mode, bool resume)
  {
    fadeImage.gameObject.SetActive(true);
    Color color = fadeImage.color;
    for (float time = 0f; time < fadeTime; time += Time.deltaTime)
    {
      color.a = time / fadeTime;
      fadeImage.color = color;
      yield return null;
    }
    color.a = 1f;
    fadeImage.color = color;
    _nextMode = mode;
    _nextResume = resume;
    SceneManager.LoadScene(scene);
  }

  /// <summary>
  /// Opens the shop with a card dealt to every slot.
  /// </summary>
  public void OpenShop(ShopType type, bool animated)
  {
    shop.ConfigureShop(round, type);
    shop.SetMoney(money, false);
    shop.SetLives(lives, false);
    shop.SetReroll(rerollPrice);
    Offered = new Upgrade[shop.cards.Length];
    for (int i = 0; i < Offered.Length; i++)
    {
      DealCard(i, false);
    }
    shop.Show(true, animated);
  }

  /// <summary>
  /// Ends the round: adds its coins, shows what it earned, then opens the round's shop.
  /// </summary>
  public void EndRound(int collected, int bonus, bool animated)
  {
    round++;
    money += collected + bonus;
    roundOver.SetRound(round, collected, bonus);
    roundOver.Show(true, animated);
    OpenShop(ShopType.Round, animated);
  }

  public PurchaseResult PurchaseUpgrade(int index)
  {
    UpgradePrice price = Offered[index].price;
    if (money < price.coins)
    {
      return PurchaseResult.Coins;
    }
    if (lives < price.lives)
    {
      return PurchaseResult.Lives;
    }
    money -= price.coins;
    lives -= price.lives;
    _active.Add(Offered[index]);
    Offered[index] = null;
    shop.SetMoney(money, price.coins > 0);
    shop.SetLives(lives, price.lives > 0);
    return PurchaseResult.Complete;
  }

  /// <summary>
  /// Pays the reroll and deals new cards to the slots not yet bought; false when money is short.
  /// </summary>
  public bool RerollShopUpgrades()
  {
    if (money < rerollPrice)
    {
      return false;
    }
    money -= rerollPrice;
    shop.SetMoney(money, rerollPrice > 0);
    for (int i = 0; i < Offered.Length; i++)
    {
      if (Offered[i] != null)
      {
        DealCard(i, true);
      }
    }
    return true;
  }

  public void CloseShopUpgrades()
  {
    shop.Show(false, true);
  }

  private void DealCard(int index, bool reroll)
  {
    Offered[index] = upgrades[Random.Range(0, upgrades.Length)];
    shop.SetCard(index, Offered[index], CurrentTheme.Cover(), Offered[index].price, reroll);
  }

  private void Awake()
  {
    _settings = Settings.Instance;
    _active = new List<Upgrade>();
    Mode = _nextMode;
    if (_nextResume)
    {
      money = SaveData.Instance.world.money;
      lives = SaveData.Instance.world.lives;
      // Only the scene that ChangeScene loaded resumes.
      _nextResume = false;
    }
    SetTheme(_settings.Theme);
    music.Configure(true);
    shop.Configure(this);
    upgradesUI.Configure(this);
  }
}
