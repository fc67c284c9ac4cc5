/*
 * Provides a row highlight that changes visuals only under gamepad input. Selecting the row shows
 * its selection, indicator and prompt images, and can tilt the selection image with a sound.
 * Animate is public so other code, such as ProgressUI's scroll arrows, can play the tilt and sound
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RowUI : MonoBehaviour, ISelectHandler, IDeselectHandler
{
  [Header("Components")]
  public Image selection = null;
  public Image indicator = null;
  public Image prompt = null;
  public float[] animationAngles = new float[0];
  public float animationTime = 0f;

  private AudioSource _source = null;
  private RectTransform _transform = null;
  private Coroutine _coroutine = null;
  private Settings _settings = null;
  private bool _selected = false;

  public void RefreshPrompt()
  {
    if (!Platform.HasGamepadInput)
    {
      return;
    }
    Sprite sprite = SteamManager.GetPrompt(Platform.ActiveControllerType, ActionType.MenuSelect, false);
    if (sprite != null)
    {
      prompt.sprite = sprite;
    }
  }

  public void OnSelect(BaseEventData data)
  {
    // Same one-shot animation suppression as PlayUITile.OnSelect.
    SetSelected(true, SelectionUtils.ShouldAnimate);
    SelectionUtils.ShouldAnimate = true;
  }

  public void OnDeselect(BaseEventData data)
  {
    SetSelected(false, false);
  }

  public void Animate(bool play_anim, bool play_sound)
  {
    if (play_anim)
    {
      if (_coroutine != null)
      {
        // Stops any running tilt first so two coroutines never compete for the rotation.
        StopCoroutine(_coroutine);
      }
      _coroutine = StartCoroutine(SelectionUtils.AnimateAngles(_transform, animationAngles, animationTime));
    }
    if (play_sound && _source != null && _settings.Sound == SoundLevel.Full)
    {
      _source.Play();
    }
  }

  private void SetSelected(bool selected, bool animate)
  {
    _selected = selected;
    // Without a gamepad, the state is still recorded but no visuals change.
    if (Platform.HasGamepadInput)
    {
      if (indicator != null)
      {
        indicator.gameObject.SetActive(selected);
      }
      if (prompt != null)
      {
        prompt.gameObject.SetActive(selected);
        RefreshPrompt();
      }
      if (selection != null)
      {
        selection.gameObject.SetActive(selected);
      }
      if (_selected && animate)
      {
        Animate(true, true);
      }
    }
  }

  private void OnEnable()
  {
    if (prompt != null)
    {
      // Hides the prompt before SetSelected, which shows it again only for a selected row under
      // gamepad input.
      prompt.gameObject.SetActive(false);
    }
    SetSelected(EventSystem.current.currentSelectedGameObject == gameObject, false);
  }

  private void Awake()
  {
    _coroutine = null;
    _source = GetComponent<AudioSource>();
    // The tilt rotates the selection image, not the row, so selection must be assigned before
    // Awake runs.
    _transform = selection.GetComponent<RectTransform>();
    _settings = Settings.Instance;
    _selected = false;
  }
}
