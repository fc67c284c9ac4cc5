using UnityEngine;
using UnityEngine.UI;

public class ButtonUI : MonoBehaviour
{
  [Header("Components")]
  public Button button = null;

  public void SetDisabled(bool disabled)
  {
    button.interactable = !disabled;
  }

  public void SetToggled(bool toggled)
  {
  }

  public void Animate(bool play_anim, bool play_sound)
  {
  }
}
