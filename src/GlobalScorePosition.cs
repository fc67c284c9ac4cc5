/// <summary>
/// Three named positions: Initial 0, Home 1, Middle 2.
/// </summary>
public enum GlobalScorePosition
{
  Initial,
  Home,
  Middle
}
