// Stand-in for the engine's values, assets and services (not the engine): just the members that the
// game's scripts call, doing the real work where there is work to do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero => new Vector2(0f, 0f);
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator *(float f, Vector3 v) => v * f;
  }

  /// <summary>Holds the Euler angles it was made from; the scripts only set rotations.</summary>
  public struct Quaternion
  {
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
  }

  public struct Color
  {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1f)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color white => new Color(1f, 1f, 1f, 1f);
  }

  public static class Mathf
  {
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
  }

  public static class Random
  {
    private static readonly System.Random random = new System.Random();

    /// <summary>An int from min up to but not including max.</summary>
    public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
  }

  public static class Time
  {
    public static float deltaTime;
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class HeaderAttribute : Attribute
  {
    public HeaderAttribute(string header)
    {
    }
  }

  public class Sprite : Object
  {
  }

  public class Material : Object
  {
  }

  public class AudioClip : Object
  {
  }

  /// <summary>Plays nothing aloud: counts what played.</summary>
  public class AudioSource : MonoBehaviour
  {
    /// <summary>
    /// Stays true until Stop, since nothing here ever finishes playing; the engine's turns false
    /// when the clip ends.
    /// </summary>
    public bool isPlaying;
    public int played;

    public void Play()
    {
      isPlaying = true;
      played++;
    }

    public void Stop() => isPlaying = false;

    public void PlayOneShot(AudioClip clip, float volumeScale) => played++;
  }

  public static class Screen
  {
    public static bool fullScreen;
    /// <summary>
    /// Fixed values that the host may change; the engine's reflect the real window.
    /// </summary>
    public static int width = 1920;
    public static int height = 1080;
  }

  public enum RuntimePlatform
  {
    OSXPlayer,
    WindowsPlayer,
    LinuxPlayer,
    IPhonePlayer,
    Android
  }

  public static class Application
  {
    /// <summary>The host sets both.</summary>
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
  }

  public static class Input
  {
    /// <summary>The names of the connected joysticks, which the host sets.</summary>
    public static string[] joysticks = new string[0];

    public static string[] GetJoystickNames() => joysticks.ToArray();
  }

  /// <summary>Kept in prefs.json in Application.persistentDataPath.</summary>
  public static class PlayerPrefs
  {
    private static Dictionary<string, string> _values;
    private static string _path;

    private static Dictionary<string, string> Values
    {
      get
      {
        string path = Path.Combine(Application.persistentDataPath, "prefs.json");
        if (_path != path)
        {
          _path = path;
          _values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }
        return _values;
      }
    }

    public static bool HasKey(string key) => Values.ContainsKey(key);
    /// <summary>
    /// The stored text is parsed, so a key that SetString filled with a non-number throws
    /// FormatException here; the engine's GetInt returns the default for a key of another type.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;
    public static void SetInt(string key, int value) => Set(key, value.ToString());
    public static void SetString(string key, string value) => Set(key, value);

    public static void Save()
    {
      string json = JsonSerializer.Serialize(Values);
      Directory.CreateDirectory(Application.persistentDataPath);
      File.WriteAllText(_path, json);
    }

    private static void Set(string key, string value)
    {
      Values[key] = value;
      // Each Set writes the whole file at once; the engine keeps changes in memory until Save or
      // quit.
      Save();
    }
  }

  /// <summary>Hands on to System.Text.Json, public fields included.</summary>
  public static class JsonUtility
  {
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>
    /// System.Text.Json also writes public properties, which the engine's JsonUtility leaves out.
    /// </summary>
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
  }

  public class AsyncOperation
  {
    public virtual bool isDone => true;
  }
}
