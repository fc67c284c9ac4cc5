// Stand-in for the engine's text package (not the package): texts, dropdowns and input fields, just as
// far as the game's scripts call them. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
  [Flags]
  public enum FontStyles
  {
    Normal = 0,
    Bold = 1,
    SmallCaps = 32
  }

  public class TextMeshProUGUI : MonoBehaviour
  {
    public string text = "";
    public Color color = Color.white;
    public FontStyles fontStyle;
    public Material fontSharedMaterial;
  }

  public class TMP_InputField : Selectable
  {
    public string text = "";
  }

  public class TMP_Dropdown : Selectable
  {
    public class OptionData
    {
      public string text;

      public OptionData(string text)
      {
        this.text = text;
      }
    }

    public List<OptionData> options = new List<OptionData>();
    public UnityEvent onValueChanged = new UnityEvent();
    private int _value;

    /// <summary>A change calls onValueChanged, as the scene wires it to a script.</summary>
    public int value
    {
      get => _value;
      set
      {
        IsExpanded = false;
        if (_value != value)
        {
          _value = value;
          onValueChanged.Invoke();
        }
      }
    }

    public bool IsExpanded { get; private set; }

    /// <summary>Opens the list; a choice sets value and closes it.</summary>
    public void Show() => IsExpanded = true;
  }
}
