/*
 * Wraps a Button with a toggled image, an angle animation and an optional click sound. SetDisabled
 * and SetToggled only flip interactable and the image's active state. Animate restarts the angle
 * coroutine on this object's RectTransform and plays the AudioSource when the sound setting
 * allows. Awake must run first, since it caches the transform, source and settings that Animate
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that can be disabled, toggled (a tab or page button showing its open state) and
/// animated when reached by navigation.
/// </summary>
public class ButtonUI : MonoBehaviour
{
  [Header("Components")]
  public Button button = null;
  public Image toggledImage = null;

  [Header("Animation")]
  public float[] animationAngles = new float[0];
  public float animationTime = 0f;

  private AudioSource _source = null;
  private RectTransform _transform = null;
  private Coroutine _coroutine = null;
  private Settings _settings = null;

  public void SetDisabled(bool disabled)
  {
    button.interactable = !disabled;
  }

  public void SetToggled(bool toggled)
  {
    toggledImage.gameObject.SetActive(toggled);
  }

  public void Animate(bool play_anim, bool play_sound)
  {
    if (play_anim)
    {
      // Stopping the running coroutine keeps two angle animations from writing the same transform.
      if (_coroutine != null)
      {
        StopCoroutine(_coroutine);
      }
      _coroutine = StartCoroutine(SelectionUtils.AnimateAngles(_transform, animationAngles, animationTime));
    }
    // Sound plays only when an AudioSource is present and Sound is Full; Partial is silent here.
    if (play_sound && _source != null && _settings.Sound == SoundLevel.Full)
    {
      _source.Play();
    }
  }

  private void Awake()
  {
    _coroutine = null;
    _source = GetComponent<AudioSource>();
    _transform = GetComponent<RectTransform>();
    _settings = Settings.Instance;
  }
}
