using TMPro;
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
  [Header("Components")]
  public TextMeshProUGUI subTitleText = null;

  public void ShowModal(MainMenuUIModal modal)
  {
  }
}
