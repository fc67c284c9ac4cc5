using System;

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

  public bool valid = false;
  public World world = new World();
}
