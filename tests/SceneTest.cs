using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test: no objects, an event system, an empty data folder, the invariant culture, a desktop
/// without joysticks.
/// </summary>
public abstract class SceneTest : IDisposable
{
  protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

  protected SceneTest()
  {
    Host.Reset();
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    Application.persistentDataPath = dataPath;
    Application.platform = RuntimePlatform.LinuxPlayer;
    Input.joysticks = new string[0];
    Host.Build<EventSystem>();
  }

  protected static PulseFrame[] Frames(params float[] pairs)
  {
    PulseFrame[] frames = new PulseFrame[pairs.Length / 2];
    for (int i = 0; i < frames.Length; i++)
    {
      frames[i] = new PulseFrame { scale = pairs[2 * i], time = pairs[2 * i + 1] };
    }
    return frames;
  }

  public void Dispose()
  {
    if (Directory.Exists(dataPath))
    {
      Directory.Delete(dataPath, true);
    }
  }
}
