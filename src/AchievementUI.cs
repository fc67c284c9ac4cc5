using UnityEngine;

public class AchievementUI : MonoBehaviour
{
  public void UpdateAchievements()
  {
  }

  public void ScrollContents(float y)
  {
  }
}
