using TMPro;
using UnityEngine;

/// <summary>
/// The main menu: opens one page at a time from its page buttons, and hands the menu inputs and
/// orientation changes to the open page.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
  [Header("Components")]
  public TextMeshProUGUI subTitleText = null;

  [Header("Pages")]
  public PageUI[] pages = new PageUI[0];
  /// <summary>
  /// One for each page, toggled while its page is open.
  /// </summary>
  public ButtonUI[] pageButtons = new ButtonUI[0];

  [Header("Modals")]
  /// <summary>
  /// Indexed by MainMenuUIModal.
  /// </summary>
  public GameObject[] modals = new GameObject[0];

  private int _page = 0;
  private bool _vertical = false;

  public void ShowModal(MainMenuUIModal modal)
  {
    modals[(int)modal].SetActive(true);
  }

  public void ButtonPage(int page)
  {
    for (int i = 0; i < pages.Length; i++)
    {
      pages[i].gameObject.SetActive(i == page);
      pageButtons[i].SetToggled(i == page);
    }
    _page = page;
    pages[page].UpdateOrientation(_vertical);
    pages[page].SetPage(0, false);
  }

  /// <summary>
  /// False when the open page leaves the move to the selection.
  /// </summary>
  public bool Navigate(Vector2 direction)
  {
    return pages[_page].Navigate(direction);
  }

  public void Submit()
  {
    pages[_page].Submit();
  }

  public void SecondaryAction()
  {
    pages[_page].SecondaryAction();
  }

  public void TertiaryAction()
  {
    pages[_page].TertiaryAction();
  }

  public void PageLeft()
  {
    pages[_page].UpdatePage(-1, true);
  }

  public void PageRight()
  {
    pages[_page].UpdatePage(1, true);
  }

  private void Update()
  {
    bool vertical = Screen.width < Screen.height;
    if (vertical != _vertical)
    {
      _vertical = vertical;
      pages[_page].UpdateOrientation(vertical);
    }
  }
}
