using System;
using Steamworks;
using UnityEngine;

/// <summary>
/// Signs the player in to Steam, and holds the controllers' button prompts.
/// </summary>
public class SteamManager : MonoBehaviour
{
  [Serializable]
  public class PromptSet
  {
    /// <summary>
    /// Indexed by ActionType.
    /// </summary>
    public Sprite[] prompts = new Sprite[0];
  }

  /// <summary>
  /// Indexed by ControllerType.
  /// </summary>
  [Header("Prompts")]
  public PromptSet[] controllers = new PromptSet[0];

  private static SteamManager _instance = null;

  /// <summary>
  /// Whether the player is signed in.
  /// </summary>
  public static bool Initialized { get; private set; }

  /// <summary>
  /// The prompt held for the controller and action; null where none is held.
  /// </summary>
  public static Sprite GetPrompt(ControllerType controller, ActionType action, bool large)
  {
    if (_instance == null || (int)controller >= _instance.controllers.Length)
    {
      return null;
    }
    Sprite[] prompts = _instance.controllers[(int)controller].prompts;
    return (int)action < prompts.Length ? prompts[(int)action] : null;
  }

  private void Awake()
  {
    _instance = this;
    Initialized = SteamAPI.Init();
  }
}
