/// <summary>
/// Chooses which Theme objects World.SetTheme shows; Day is the default.
/// </summary>
public enum ThemeType
{
  Day,
  Night
}
