/// <summary>
/// In the order of World.modes.
/// </summary>
public enum GameModeType
{
  Endless,
  Scavenger
}
