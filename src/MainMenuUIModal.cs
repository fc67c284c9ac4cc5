/// <summary>
/// Indexes MainMenuUI.modals; Reset is 0, the first modal object.
/// </summary>
public enum MainMenuUIModal
{
  Reset
}
