using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved game: its World, kept as JSON in save.json in Application.persistentDataPath.
/// </summary>
public class SaveData
{
  [Serializable]
  public class World
  {
    public GameModeType mode = GameModeType.Endless;
    public int score = 0;
    public int lives = 0;
    public int money = 0;
  }

  public static SaveData Instance { get; } = new SaveData();

  /// <summary>
  /// Whether a saved game was read.
  /// </summary>
  public bool valid = false;
  public World world = new World();

  public SaveData()
  {
    string path = Path.Combine(Application.persistentDataPath, "save.json");
    if (File.Exists(path))
    {
      world = JsonUtility.FromJson<World>(File.ReadAllText(path));
      valid = true;
    }
  }
}
