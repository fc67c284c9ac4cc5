/*
 * Holds references to one score row's text fields, background and transform, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScoreRowUI : MonoBehaviour
{
  public TextMeshProUGUI rank = null;
  public TextMeshProUGUI heading = null;
  public TextMeshProUGUI score = null;
  public Image background = null;
  public RectTransform rectTransform = null;
}
