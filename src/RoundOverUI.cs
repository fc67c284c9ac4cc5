/*
 * Shows the end-of-round summary. SetRound writes the round title and dollar amounts, where the
 * total is collected plus bonus. Show either reveals every row at rest, or hides the rows so that
 * AnimateRows can reveal them one at a time. Rows that have a matching value transform pulse in
 * scale with a random coin sound and then pause. Later rows twitch in rotation with the general
 * sound.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class RoundOverUI : MonoBehaviour
{
  [Header("Components")]
  public TextMeshProUGUI title = null;
  public TextMeshProUGUI collectedText = null;
  public TextMeshProUGUI bonusText = null;
  public TextMeshProUGUI totalText = null;

  [Header("Animation")]
  public RectTransform[] animateRows = new RectTransform[0];
  public RectTransform[] animateValues = new RectTransform[0];
  public PulseFrame[] animationFrames = new PulseFrame[0];
  public PulseFrame[] animationTwitch = new PulseFrame[0];
  public float animateRowDelay = 0f;

  [Header("Sounds")]
  public AudioClip[] coinSounds = new AudioClip[0];
  public AudioClip generalSound = null;

  private AudioSource _source = null;
  private Settings _settings = null;

  public void SetRound(int round, int collected, int bonus)
  {
    title.text = string.Format("Round {0}", round);
    collectedText.text = string.Format("${0}", collected);
    bonusText.text = string.Format("${0}", bonus);
    // For example, collected 120 and bonus 30 display a total of "$150".
    totalText.text = string.Format("${0}", collected + bonus);
  }

  public void Show(bool show, bool animated)
  {
    // Activated first because StartCoroutine needs an active GameObject.
    gameObject.SetActive(show);
    if (show)
    {
      if (animated)
      {
        foreach (RectTransform row in animateRows)
        {
          row.gameObject.SetActive(false);
        }
        StartCoroutine(AnimateRows());
      }
      else
      {
        foreach (RectTransform row in animateRows)
        {
          row.gameObject.SetActive(true);
          // Resets rotation and scale so every row shows in its rest pose, whatever an earlier
          // animation left behind.
          row.localEulerAngles = Vector3.zero;
        }
        foreach (RectTransform value in animateValues)
        {
          value.localScale = Vector3.one;
        }
      }
    }
  }

  private IEnumerator AnimateRows()
  {
    for (int i = 0; i < animateRows.Length; i++)
    {
      animateRows[i].gameObject.SetActive(true);
      // Row i gets a value pulse only while i is below animateValues.Length; all later rows twitch
      // instead.
      if (i < animateValues.Length)
      {
        if (_settings.Sound == SoundLevel.Full)
        {
          // Random.Range with ints excludes the upper bound, so any clip can be picked, but
          // coinSounds must not be empty.
          _source.PlayOneShot(coinSounds[Random.Range(0, coinSounds.Length)], 0.35f);
        }
        // Each frame lerps from the previous frame's scale: frames (1.3, 0.1) then (1, 0.1) grow
        // the value to 1.3 and shrink it back to 1.
        float last_scale = 1f;
        for (int j = 0; j < animationFrames.Length; j++)
        {
          float current_scale = animationFrames[j].scale;
          float time = 0f;
          // A frame whose time is 0 is skipped instantly, but its scale still becomes the next
          // start.
          while (time < animationFrames[j].time)
          {
            animateValues[i].localScale = Vector3.one * Mathf.Lerp(last_scale, current_scale, time / animationFrames[j].time);
            time += Time.deltaTime;
            yield return null;
          }
          last_scale = current_scale;
        }
        // Snaps the value to normal size, because the lerp stops short of each frame's target.
        animateValues[i].localScale = Vector3.one;
        float delay = animateRowDelay;
        while (delay > 0f)
        {
          delay -= Time.deltaTime;
          yield return null;
        }
      }
      else
      {
        if (_settings.Sound == SoundLevel.Full)
        {
          _source.PlayOneShot(generalSound, 0.35f);
        }
        Vector3 euler = Vector3.zero;
        float last_angle = 0f;
        for (int j = 0; j < animationTwitch.Length; j++)
        {
          // PulseFrame.scale is used here as the z rotation angle in degrees.
          float current_angle = animationTwitch[j].scale;
          float time = 0f;
          while (time < animationTwitch[j].time)
          {
            euler.z = Mathf.Lerp(last_angle, current_angle, time / animationTwitch[j].time);
            animateRows[i].localEulerAngles = euler;
            time += Time.deltaTime;
            yield return null;
          }
          // Sets the exact key angle, since the loop ends before reaching it.
          euler.z = current_angle;
          last_angle = current_angle;
          animateRows[i].localEulerAngles = euler;
        }
      }
    }
  }

  private void Awake()
  {
    _source = GetComponent<AudioSource>();
    _settings = Settings.Instance;
  }
}
