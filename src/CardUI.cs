using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardUI : MonoBehaviour
{
  [Header("Components")]
  public Image cover = null;
  public TextMeshProUGUI title = null;
  public TextMeshProUGUI description = null;
  public TextMeshProUGUI coins = null;
  public TextMeshProUGUI lives = null;

  public void SetCard(Upgrade upgrade, Sprite cover, UpgradePrice price)
  {
  }

  public void SetPrice(UpgradePrice price)
  {
  }

  public void Select()
  {
  }

  public void Deselect()
  {
  }

  public void SetInteractable(bool interactable)
  {
  }

  public void RerollTwitch()
  {
  }
}
