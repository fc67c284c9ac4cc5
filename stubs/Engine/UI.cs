// Stand-in for the engine's UI package (not the engine): images, buttons, toggles and events, just as
// far as the game's scripts call them.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    private readonly List<UnityAction> _listeners = new List<UnityAction>();

    public void AddListener(UnityAction call) => _listeners.Add(call);

    public void Invoke()
    {
      foreach (UnityAction call in _listeners.ToArray())
      {
        call();
      }
    }
  }
}

namespace UnityEngine.UI
{
  public class Image : MonoBehaviour
  {
    public Sprite sprite;
    public Color color = Color.white;
  }

  public class Selectable : MonoBehaviour
  {
    public bool interactable = true;
  }

  public class Button : Selectable
  {
    public UnityEvent onClick = new UnityEvent();

    /// <summary>A click reaches onClick only while the button is active and interactable.</summary>
    public void OnPointerClick(PointerEventData eventData)
    {
      if (isActiveAndEnabled && interactable)
      {
        onClick.Invoke();
      }
    }
  }

  public class Toggle : Selectable
  {
    public UnityEvent onValueChanged = new UnityEvent();
    private bool _isOn;

    /// <summary>A change calls onValueChanged, as the scene wires it to a script.</summary>
    public bool isOn
    {
      get => _isOn;
      set
      {
        if (_isOn != value)
        {
          _isOn = value;
          onValueChanged.Invoke();
        }
      }
    }
  }
}
