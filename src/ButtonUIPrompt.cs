/// <summary>
/// Four prompt cases in order, Never 0 through Indicator 3.
/// </summary>
public enum ButtonUIPrompt
{
  Never,
  Always,
  Selected,
  Indicator
}
