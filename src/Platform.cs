using System;
using System.Linq;
using Steamworks;
using UnityEngine;

/// <summary>
/// What the device offers: its kind, its controllers and the player's account.
/// </summary>
public static class Platform
{
  private static readonly string[] _playStationNames = { "playstation", "dualshock", "dualsense", "wireless controller" };

  public static bool HasGamepadInput => Gamepad() != null;

  /// <summary>
  /// The kind of the first connected joystick, told by its name.
  /// </summary>
  public static ControllerType ActiveControllerType
  {
    get
    {
      string gamepad = (Gamepad() ?? "").ToLowerInvariant();
      if (gamepad.Contains("xbox"))
      {
        return ControllerType.Xbox;
      }
      if (_playStationNames.Any(gamepad.Contains))
      {
        return ControllerType.PlayStation;
      }
      return ControllerType.Generic;
    }
  }

  public static bool IsDesktopPlatform()
  {
    RuntimePlatform platform = Application.platform;
    return platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.LinuxPlayer;
  }

  public static bool IsMobilePlatform()
  {
    return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
  }

  /// <summary>
  /// Whether the player can move a selection: with a gamepad, or a desktop's keyboard.
  /// </summary>
  public static bool HasSelectionInput()
  {
    return HasGamepadInput || IsDesktopPlatform();
  }

  /// <summary>
  /// The signed-in Steam account, or else an anonymous one whose ID is made once and kept.
  /// </summary>
  public static Account CurrentAccount()
  {
    if (SteamManager.Initialized)
    {
      return new Account { Authenticated = true, ID = SteamUser.GetSteamID().ToString(), Editable = false, Name = SteamFriends.GetPersonaName(), Type = AccountType.Steam };
    }
    if (!PlayerPrefs.HasKey("AccountID"))
    {
      PlayerPrefs.SetString("AccountID", Guid.NewGuid().ToString("N"));
      PlayerPrefs.Save();
    }
    return new Account { Authenticated = false, ID = PlayerPrefs.GetString("AccountID"), Editable = true, Name = PlayerPrefs.GetString("DisplayName"), Type = AccountType.Anonymous };
  }

  public static void SetDisplayName(string name)
  {
    PlayerPrefs.SetString("DisplayName", name);
    PlayerPrefs.Save();
  }

  public static DateTime ConvertTimestamp(long seconds)
  {
    return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
  }

  private static string Gamepad()
  {
    return Input.GetJoystickNames().FirstOrDefault(name => !string.IsNullOrEmpty(name));
  }
}
