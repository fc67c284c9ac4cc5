// Stand-in for the engine's player loop and scene loader (not the engine): the host's own calls, for
// the example and the tests, that run frames and build a component as a scene would hold it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
  public static class Host
  {
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static int frameCount;

    /// <summary>Forgets every object and coroutine, as a new scene would.</summary>
    public static void Reset()
    {
      // Only the lists are emptied: the forgotten behaviours get no OnDisable or OnDestroy call,
      // unlike the engine, which sends them when a scene is unloaded.
      behaviours.Clear();
      coroutines.Clear();
      Time.deltaTime = 0f;
      EventSystem.current = null;
    }

    /// <summary>One frame: Start where due, Update, then the coroutines that wait on it.</summary>
    public static void Frame(float step = 1f / 60f)
    {
      frameCount++;
      // deltaTime is always the given step, not measured frame time as in the engine.
      Time.deltaTime = step;
      foreach (MonoBehaviour behaviour in behaviours.ToArray())
      {
        if (behaviour.isActiveAndEnabled && !behaviour.started)
        {
          behaviour.started = true;
          Call(behaviour, "Start");
        }
      }
      foreach (MonoBehaviour behaviour in behaviours.ToArray())
      {
        if (behaviour.isActiveAndEnabled && behaviour.started)
        {
          Call(behaviour, "Update");
        }
      }
      foreach (Coroutine coroutine in coroutines.ToArray())
      {
        if (!coroutine.done && coroutine.frame < frameCount && (coroutine.waiting == null || coroutine.waiting.isDone))
        {
          coroutine.Step();
        }
      }
      coroutines.RemoveAll(coroutine => coroutine.done);
    }

    public static void RunFrames(int count, float step = 1f / 60f)
    {
      for (int i = 0; i < count; i++)
      {
        Frame(step);
      }
    }

    /// <summary>Builds a T on a new object as a scene would hold it: setup sets what it names, and
    /// every reference left empty gets a new object of its own (arrays two of them), then the object
    /// is activated unless told otherwise.</summary>
    public static T Build<T>(Action<T> setup = null, bool active = true) where T : Component
    {
      GameObject root = new GameObject(typeof(T).Name);
      root.SetActive(false);
      T component = typeof(T) == typeof(RectTransform) ? (T)(Component)root.transform : (T)root.AddComponent(typeof(T));
      // Every built object gets an AudioSource beside the component, and so does each child that
      // Make builds; an engine scene object holds one only if the scene gives it one.
      root.AddComponent<AudioSource>();
      setup?.Invoke(component);
      Fill(component, 0);
      root.SetActive(active);
      return component;
    }

    private static void Fill(Component component, int depth)
    {
      foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
      {
        Type type = field.FieldType;
        object value = field.GetValue(component);
        if (type.IsArray && (value == null || ((Array)value).Length == 0) && Fillable(type.GetElementType()))
        {
          Array array = Array.CreateInstance(type.GetElementType(), 2);
          for (int i = 0; i < array.Length; i++)
          {
            array.SetValue(Make(type.GetElementType(), component, field.Name + i, depth), i);
          }
          field.SetValue(component, array);
        }
        else if (value == null && !type.IsArray && Fillable(type))
        {
          field.SetValue(component, Make(type, component, field.Name, depth));
        }
      }
    }

    private static bool Fillable(Type type)
    {
      return type != typeof(string) && !type.IsAbstract && (type.IsValueType || typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false));
    }

    private static object Make(Type type, Component owner, string name, int depth)
    {
      if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
      {
        if (depth > 3)
        {
          return null;
        }
        GameObject child = new GameObject(name);
        child.transform.SetParent(owner.transform);
        if (type == typeof(GameObject))
        {
          return child;
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
          return child.transform;
        }
        Component component = child.AddComponent(type);
        child.AddComponent<AudioSource>();
        Fill(component, depth + 1);
        return component;
      }
      object made = Activator.CreateInstance(type, true);
      if (made is Object asset)
      {
        asset.name = name;
      }
      return made;
    }

    internal static void Register(MonoBehaviour behaviour) => behaviours.Add(behaviour);

    internal static void ActivationChanged(GameObject gameObject, bool active)
    {
      foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
      {
        if (gameObject.activeInHierarchy == active)
        {
          behaviour.Activate(active);
        }
      }
      foreach (Transform child in gameObject.transform.children.ToArray())
      {
        if (child.gameObject.activeSelf && gameObject.activeInHierarchy == active)
        {
          ActivationChanged(child.gameObject, active);
        }
      }
    }

    /// <summary>Calls a life-cycle method of that name, private ones too, as the engine does.</summary>
    internal static void Call(MonoBehaviour behaviour, string method)
    {
      for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
      {
        MethodInfo info = type.GetMethod(method, Fields, null, Type.EmptyTypes, null);
        if (info != null)
        {
          try
          {
            info.Invoke(behaviour, null);
          }
          catch (TargetInvocationException e)
          {
            // The script's exception is rethrown, so it leaves Frame and skips the rest of that
            // frame's calls; the engine logs such an exception and goes on to the other scripts.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
          }
          return;
        }
      }
    }

    internal static Coroutine Start(Coroutine coroutine)
    {
      coroutine.Step();
      if (!coroutine.done)
      {
        coroutines.Add(coroutine);
      }
      return coroutine;
    }

    internal static void StopAll(MonoBehaviour owner)
    {
      foreach (Coroutine coroutine in coroutines.Where(coroutine => coroutine.owner == owner))
      {
        coroutine.done = true;
      }
    }

    /// <summary>Points the copy's references to objects of the copied tree at their copies.</summary>
    internal static void RepointFields(Object clone, Dictionary<Object, Object> map)
    {
      for (Type type = clone.GetType(); type != null; type = type.BaseType)
      {
        foreach (FieldInfo field in type.GetFields(Fields))
        {
          object value = field.GetValue(clone);
          if (value is Object reference && map.TryGetValue(reference, out Object copy))
          {
            field.SetValue(clone, copy);
          }
          else if (value is Object[] array)
          {
            Array copied = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
            {
              if (array[i] != null && map.TryGetValue(array[i], out Object item))
              {
                copied.SetValue(item, i);
              }
            }
            field.SetValue(clone, copied);
          }
        }
      }
    }
  }
}
