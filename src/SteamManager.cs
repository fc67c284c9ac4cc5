using UnityEngine;

public class SteamManager : MonoBehaviour
{
  public static Sprite GetPrompt(ControllerType controller, ActionType action, bool large)
  {
    return null;
  }
}
