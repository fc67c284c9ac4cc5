using UnityEngine;

public class Music : MonoBehaviour
{
  public void Configure(bool restart)
  {
  }
}
