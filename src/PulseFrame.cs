using System;

/// <summary>
/// One keyframe of an animation: a scale, angle or alpha reached over a time.
/// </summary>
[Serializable]
public class PulseFrame
{
  public float scale = 1f;
  public float time = 0f;
}
