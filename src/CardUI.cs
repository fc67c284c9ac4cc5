using UnityEngine;

public class CardUI : MonoBehaviour
{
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
