using TMPro;
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
  [Header("Components")]
  public TextMeshProUGUI subTitleText = null;

  [Header("Modals")]
  /// <summary>
  /// Indexed by MainMenuUIModal.
  /// </summary>
  public GameObject[] modals = new GameObject[0];

  public void ShowModal(MainMenuUIModal modal)
  {
    modals[(int)modal].SetActive(true);
  }
}
