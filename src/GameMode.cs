using System;
using UnityEngine;

[Serializable]
public class GameMode
{
  /// <summary>
  /// The key for stats and scores.
  /// </summary>
  public string name = "";
  public string label = "";
  public string description = "";
  /// <summary>
  /// 0 normal, 1 highlighted.
  /// </summary>
  public Sprite[] previews = new Sprite[0];
  public bool enableMoney = false;
}
