using UnityEngine;

/// <summary>
/// The background music, played by this object's AudioSource while the music setting is on.
/// </summary>
public class Music : MonoBehaviour
{
  /// <summary>
  /// Plays or stops the music per Settings.SoundMusic. With restart, music that is already
  /// playing starts over.
  /// </summary>
  public void Configure(bool restart)
  {
    AudioSource source = GetComponent<AudioSource>();
    if (!Settings.Instance.SoundMusic)
    {
      source.Stop();
    }
    else if (restart || !source.isPlaying)
    {
      source.Play();
    }
  }
}
