public static class Platform
{
  public static bool HasGamepadInput => false;
  public static ControllerType ActiveControllerType => ControllerType.Generic;

  public static bool IsDesktopPlatform() => true;
  public static bool IsMobilePlatform() => false;
  public static bool HasSelectionInput() => true;
  public static Account CurrentAccount() => new Account();
  public static void SetDisplayName(string name)
  {
  }
  public static System.DateTime ConvertTimestamp(long seconds) => System.DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
}
