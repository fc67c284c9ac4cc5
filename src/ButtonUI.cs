using UnityEngine;

public class ButtonUI : MonoBehaviour
{
  public void SetDisabled(bool disabled)
  {
  }

  public void SetToggled(bool toggled)
  {
  }

  public void Animate(bool play_anim, bool play_sound)
  {
  }
}
