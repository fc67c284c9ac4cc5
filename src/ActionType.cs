/// <summary>
/// Input actions; each one indexes the sprites of a SteamManager prompt set.
/// </summary>
public enum ActionType
{
  GameInputs,
  MenuSelect,
  MenuSecondary,
  MenuPageLeft,
  MenuPageRight
}
