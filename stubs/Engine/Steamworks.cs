// Stand-in for the platform's sign-in (not the platform's library): a user is signed in only when the
// host names one in the STEAM_USER environment setting.
using System;

namespace Steamworks
{
  public struct CSteamID
  {
    public ulong m_SteamID;

    public override string ToString() => m_SteamID.ToString();
  }

  public static class SteamAPI
  {
    internal static string user;

    public static bool Init()
    {
      user = Environment.GetEnvironmentVariable("STEAM_USER");
      return !string.IsNullOrEmpty(user);
    }
  }

  public static class SteamUser
  {
    /// <summary>A lasting ID made from the signed-in user's name.</summary>
    public static CSteamID GetSteamID()
    {
      ulong hash = 14695981039346656037UL;
      foreach (char c in SteamAPI.user)
      {
        hash = (hash ^ c) * 1099511628211UL;
      }
      return new CSteamID { m_SteamID = hash };
    }
  }

  public static class SteamFriends
  {
    public static string GetPersonaName() => SteamAPI.user;
  }
}
