/// <summary>
/// Controller kinds from Platform.ActiveControllerType; they index SteamManager.controllers.
/// </summary>
public enum ControllerType
{
  Generic,
  Xbox,
  PlayStation
}
