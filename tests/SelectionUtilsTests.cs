/*
 * Runs the SelectionUtils animation coroutines and SpinnerUI through fixed 0.05 s frames with
 * Host.RunFrames. Each test reads a value partway through an animation and again after enough
 * frames for it to end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionUtilsTests : SceneTest
{
  private readonly RectTransform _target;

  public SelectionUtilsTests()
  {
    _target = Host.Build<RectTransform>();
  }

  private void Run(System.Collections.IEnumerator animation, int frames)
  {
    // The coroutine is started on the target's AudioSource component, so it runs on the object it
    // animates.
    _target.GetComponent<AudioSource>().StartCoroutine(animation);
    Host.RunFrames(frames, 0.05f);
  }

  [Fact]
  public void AnglesTurnThroughTheTargetsAndEndAtZero()
  {
    Run(SelectionUtils.AnimateAngles(_target, new[] { 20f, -20f }, 0.2f), 3);
    Assert.Equal(10f, _target.localEulerAngles.z, 3);
    Host.RunFrames(10, 0.05f);
    Assert.Equal(Vector3.zero, _target.localEulerAngles);
  }

  [Fact]
  public void PulseScalesThroughTheFramesAndEndsAtOne()
  {
    Run(SelectionUtils.AnimatePulse(_target, Frames(2f, 0.2f, 3f, 0.2f)), 2);
    Assert.Equal(1.25f, _target.localScale.x, 3);
    Host.RunFrames(10, 0.05f);
    Assert.Equal(Vector3.one, _target.localScale);
  }

  [Fact]
  public void TwitchKeepsItsLastAngle()
  {
    Run(SelectionUtils.AnimateTwitch(_target, Frames(10f, 0.1f, 5f, 0.1f, 0f, 0f)), 3);
    Assert.Equal(10f, _target.localEulerAngles.z, 3);
    Host.RunFrames(10, 0.05f);
    Assert.Equal(0f, _target.localEulerAngles.z);
    // These frames have no closing zero frame, so the twitch is expected to stay at its last
    // angle, 5.
    Run(SelectionUtils.AnimateTwitch(_target, Frames(10f, 0.1f, 5f, 0.1f)), 10);
    Assert.Equal(5f, _target.localEulerAngles.z);
  }

  [Fact]
  public void AlphaShowsTheImageWhileFadingAndHidesItAtTheEnd()
  {
    Image image = Host.Build<Image>(i => i.color = new Color(1f, 0f, 0f));
    image.gameObject.SetActive(false);
    Run(SelectionUtils.AnimateAlpha(image, Frames(1f, 0.2f)), 2);
    Assert.True(image.gameObject.activeSelf);
    // While fading, the image is active and expected to be white at alpha 0.25. Once the animation
    // ends, it is hidden.
    Assert.Equal(new Color(1f, 1f, 1f, 0.25f), image.color);
    Host.RunFrames(10, 0.05f);
    Assert.False(image.gameObject.activeSelf);
  }

  [Fact]
  public void SpinnerAngleStaysWithinAFullTurn()
  {
    SpinnerUI spinner = Host.Build<SpinnerUI>(s => s.speed = 100f);
    // Eight frames of 0.5 s at speed 100 turn 400 degrees. That wraps to 40, within one full turn.
    Host.RunFrames(8, 0.5f);
    Assert.Equal(40f, spinner.spinner.localEulerAngles.z, 3);
  }
}
