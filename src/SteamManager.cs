using UnityEngine;

public class SteamManager : MonoBehaviour
{
  /// <summary>
  /// Whether the player is signed in.
  /// </summary>
  public static bool Initialized { get; private set; }

  public static Sprite GetPrompt(ControllerType controller, ActionType action, bool large)
  {
    return null;
  }
}
