/// <summary>
/// In the order of SettingsUI.platformIcons.
/// </summary>
public enum AccountType
{
  Anonymous,
  Steam
}
