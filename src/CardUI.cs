using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An upgrade card of the shop and the upgrades list: cover, title, description and price.
/// </summary>
public class CardUI : MonoBehaviour
{
  [Header("Components")]
  public Image cover = null;
  public TextMeshProUGUI title = null;
  public TextMeshProUGUI description = null;
  public TextMeshProUGUI coins = null;
  public TextMeshProUGUI lives = null;
  public Button button = null;

  [Header("Animation")]
  public PulseFrame[] rerollTwitch = new PulseFrame[0];

  private RectTransform _transform = null;
  private Coroutine _coroutine = null;

  public void SetCard(Upgrade upgrade, Sprite cover, UpgradePrice price)
  {
    this.cover.sprite = cover;
    title.text = upgrade.title;
    description.text = upgrade.description;
    SetPrice(price);
  }

  public void SetPrice(UpgradePrice price)
  {
    coins.text = string.Format("{0}", price.coins);
    lives.text = string.Format("{0}", price.lives);
  }

  public void Select()
  {
    EventSystem.current.SetSelectedGameObject(gameObject);
  }

  /// <summary>
  /// Clears the selection when it is this card, so a later Select sends OnSelect again.
  /// </summary>
  public void Deselect()
  {
    if (EventSystem.current.currentSelectedGameObject == gameObject)
    {
      EventSystem.current.SetSelectedGameObject(null);
    }
  }

  public void SetInteractable(bool interactable)
  {
    button.interactable = interactable;
  }

  public void RerollTwitch()
  {
    if (_coroutine != null)
    {
      StopCoroutine(_coroutine);
    }
    _coroutine = StartCoroutine(SelectionUtils.AnimateTwitch(_transform, rerollTwitch));
  }

  private void Awake()
  {
    _coroutine = null;
    _transform = GetComponent<RectTransform>();
  }
}
