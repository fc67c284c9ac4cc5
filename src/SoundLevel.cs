/// <summary>
/// Stored by Settings as an int; ButtonUI plays sound only at Full.
/// </summary>
public enum SoundLevel
{
  Off,
  Partial,
  Full
}
