using UnityEngine;

/// <summary>
/// A page of the main menu, opened and driven by MainMenuUI.
/// </summary>
public abstract class PageUI : MonoBehaviour
{
  [Header("Page")]
  public TabUI tabs = null;

  /// <summary>
  /// Shows the page; false when it has moved the selection itself.
  /// </summary>
  public abstract bool SetPage(int page, bool navigation);
  public abstract void UpdatePage(int amount, bool navigation);
  public abstract bool Navigate(Vector2 direction);
  public abstract void Submit();
  public abstract void SecondaryAction();
  public abstract void TertiaryAction();
  /// <summary>
  /// False keeps navigation inside the page.
  /// </summary>
  public abstract bool RootNavigation();
  public abstract bool UpdateOrientation(bool vertical);
}
