/*
 * Provides a selectable game-mode card that restyles itself from two-entry tables, where index 0
 * is the unselected look and index 1 the selected look. Event-system selection and pointer hover
 * both go through SetSelected. _selected records only event-system selection, so hover can neither
 * override it nor clear it. Selecting can also start a tilt animation, play a sound and update the
 * gamepad prompt sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class PlayUITile : MonoBehaviour, IPointerEnterHandler, ISelectHandler, IPointerExitHandler, IDeselectHandler
{
  [Header("Components")]
  public Image cover = null;
  public Image titleFrame = null;
  public Image descriptionFrame = null;
  public TextMeshProUGUI titleText = null;
  public TextMeshProUGUI descriptionText = null;
  public Image[] borders = new Image[0];
  public Image shadow = null;

  [Header("Colors")]
  public Color[] colorTitleFrame = new Color[0];
  public Color[] colorDescriptionFrame = new Color[0];
  public Color[] colorCover = new Color[0];
  public Color[] colorBorder = new Color[0];
  public Color[] colorTitle = new Color[0];
  public Color[] colorDescription = new Color[0];
  public Color[] colorShadow = new Color[0];
  public Material[] materialTitle = new Material[0];

  [Header("Animation")]
  public float[] scale = new float[0];
  public float[] animationAngles = new float[0];
  public float animationTime = 0f;

  [Header("Navigation")]
  public ActionType action = ActionType.GameInputs;
  public Image indicator = null;
  public Image prompt = null;
  public ButtonUIPrompt showPrompt = ButtonUIPrompt.Selected;

  private AudioSource _source = null;
  private Coroutine _coroutine = null;
  private RectTransform _transform = null;
  private Settings _settings = null;
  private GameMode _mode = null;
  private bool _selected = false;

  public void SetGameMode(GameMode mode)
  {
    // The mode also supplies the cover previews used in SetSelected, so it must be set before any
    // tile restyle.
    _mode = mode;
    titleText.text = mode.label;
    descriptionText.text = mode.description;
  }

  public void RefreshPrompt()
  {
    if (!Platform.HasGamepadInput)
    {
      return;
    }
    // Always forces the prompt visible here, Indicator ties its visibility to selection in
    // SetSelected, and Never skips the sprite update.
    if (showPrompt == ButtonUIPrompt.Always)
    {
      prompt.gameObject.SetActive(true);
    }
    if (showPrompt != ButtonUIPrompt.Never)
    {
      Sprite sprite = SteamManager.GetPrompt(Platform.ActiveControllerType, action, false);
      // A null sprite leaves the previous prompt image in place.
      if (sprite != null)
      {
        prompt.sprite = sprite;
      }
    }
  }

  public void OnSelect(BaseEventData data)
  {
    // Reads the shared flag and then re-arms it, so one suppression set by PlayUI.SetPage affects
    // only this selection.
    SetSelected(true, SelectionUtils.ShouldAnimate);
    SelectionUtils.ShouldAnimate = true;
    _selected = true;
  }

  public void OnDeselect(BaseEventData data)
  {
    SetSelected(false, false);
    _selected = false;
  }

  public void OnPointerEnter(PointerEventData data)
  {
    if (_selected)
    {
      return;
    }
    // When another object holds the selection, clearing it runs that object's deselect handler, so
    // only the hovered tile looks active.
    if (EventSystem.current.currentSelectedGameObject != gameObject)
    {
      EventSystem.current.SetSelectedGameObject(null);
    }
    // Hover does not set _selected, so OnPointerExit can restore the unselected look.
    SetSelected(true, true);
  }

  public void OnPointerExit(PointerEventData data)
  {
    if (!_selected)
    {
      SetSelected(false, false);
    }
  }

  private void SetSelected(bool selected, bool animated)
  {
    int selected_index = selected ? 1 : 0;
    // Without selection input, every tile keeps the selected look, because the index is forced to
    // 1.
    if (!Platform.HasSelectionInput())
    {
      selected_index = 1;
    }
    for (int i = 0; i < borders.Length; i++)
    {
      borders[i].color = colorBorder[selected_index];
    }
    titleFrame.color = colorTitleFrame[selected_index];
    titleText.color = colorTitle[selected_index];
    titleText.fontSharedMaterial = materialTitle[selected_index];
    descriptionFrame.color = colorDescriptionFrame[selected_index];
    descriptionText.color = colorDescription[selected_index];
    cover.sprite = _mode.previews[selected_index];
    cover.color = colorCover[selected_index];
    shadow.color = colorShadow[selected_index];
    // The indicator and the Indicator-mode prompt appear only when the tile is selected and a
    // gamepad is present.
    bool show_prompts = selected && Platform.HasGamepadInput;
    if (indicator != null)
    {
      indicator.gameObject.SetActive(show_prompts);
    }
    if (prompt != null)
    {
      if (showPrompt == ButtonUIPrompt.Indicator)
      {
        prompt.gameObject.SetActive(show_prompts);
      }
      RefreshPrompt();
    }
    if (animated)
    {
      // Stops any running tilt first so two coroutines never drive the rotation at once.
      if (_coroutine != null)
      {
        StopCoroutine(_coroutine);
      }
      _coroutine = StartCoroutine(SelectionUtils.AnimateAngles(_transform, animationAngles, animationTime));
      if (_source != null && _settings.Sound == SoundLevel.Full)
      {
        _source.Play();
      }
    }
    // Scale is applied on both paths, for example scale = {1, 1.1} gives a selected tile 1.1 times
    // its size.
    _transform.localScale = scale[selected_index] * Vector3.one;
  }

  private void OnEnable()
  {
    // Syncs the look with the real event-system selection each time the tile becomes active.
    _selected = EventSystem.current.currentSelectedGameObject == gameObject;
    if (_selected)
    {
      SetSelected(true, false);
    }
    else
    {
      SetSelected(false, false);
    }
  }

  private void Awake()
  {
    _source = GetComponent<AudioSource>();
    _transform = GetComponent<RectTransform>();
    _settings = Settings.Instance;
    _selected = true;
  }
}
