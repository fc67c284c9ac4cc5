// Stand-in for the engine's object model (not the engine): objects, components, transforms and the
// life cycle that the engine drives, just as far as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public string name = "";

    /// <summary>Copies the object, its children and their components; references inside the copy
    /// point at the copy.</summary>
    public static T Instantiate<T>(T original) where T : Object
    {
      // The engine also copies a component, by copying its game object and returning the copy's
      // matching component; this stub throws for anything but a game object.
      GameObject source = original as GameObject ?? throw new NotSupportedException("Instantiate copies game objects only");
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      // The copy keeps the original's name, whereas the engine adds "(Clone)" to it.
      GameObject copy = source.CloneInto(map);
      foreach (Object clone in map.Values)
      {
        Host.RepointFields(clone, map);
      }
      foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
      {
        behaviour.ResetLifeCycle();
      }
      if (copy.activeInHierarchy)
      {
        Host.ActivationChanged(copy, true);
      }
      return (T)(Object)copy;
    }
  }

  public class GameObject : Object
  {
    internal List<Component> components = new List<Component>();
    private bool _active = true;

    public GameObject(string name = "GameObject")
    {
      this.name = name;
      // The engine gives a new game object a plain Transform; this stub always gives a
      // RectTransform.
      AddComponent<RectTransform>();
    }

    public Transform transform => (Transform)components[0];
    public GameObject gameObject => this;
    public bool activeSelf => _active;
    public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
      if (_active == value)
      {
        return;
      }
      bool was = activeInHierarchy;
      _active = value;
      if (was != activeInHierarchy)
      {
        Host.ActivationChanged(this, !was);
      }
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal Component AddComponent(Type type)
    {
      Component component = (Component)Activator.CreateInstance(type, true);
      component.gameObject = this;
      component.name = name;
      components.Add(component);
      if (component is MonoBehaviour behaviour)
      {
        Host.Register(behaviour);
        if (activeInHierarchy)
        {
          behaviour.Activate(true);
        }
      }
      return component;
    }

    internal GameObject CloneInto(Dictionary<Object, Object> map)
    {
      GameObject copy = (GameObject)MemberwiseClone();
      map[this] = copy;
      copy.components = new List<Component>();
      foreach (Component component in components)
      {
        // MemberwiseClone copies every field, private ones too, and the copy shares any list or
        // other non-Object reference with the original; the engine copies serialized data instead.
        Component clone = (Component)component.MemberwiseCloneComponent();
        map[component] = clone;
        copy.components.Add(clone);
        if (clone is MonoBehaviour behaviour)
        {
          Host.Register(behaviour);
        }
      }
      Transform transform = copy.transform;
      transform.children = new List<Transform>();
      transform.parent = null;
      foreach (Transform child in this.transform.children)
      {
        GameObject childCopy = child.gameObject.CloneInto(map);
        childCopy.transform.parent = transform;
        transform.children.Add(childCopy.transform);
      }
      return copy;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    internal object MemberwiseCloneComponent() => MemberwiseClone();
  }

  public class Behaviour : Component
  {
    private bool _enabled = true;

    public bool enabled
    {
      get => _enabled;
      set
      {
        if (_enabled == value)
        {
          return;
        }
        _enabled = value;
        if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
        {
          Host.Call(behaviour, value ? "OnEnable" : "OnDisable");
        }
      }
    }

    public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken;
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (!gameObject.activeInHierarchy)
      {
        Console.Error.WriteLine("Coroutine couldn't be started because the game object '{0}' is inactive!", name);
        return null;
      }
      return Host.Start(new Coroutine(this, routine));
    }

    public void StopCoroutine(Coroutine routine)
    {
      if (routine != null)
      {
        routine.done = true;
      }
    }

    internal void ResetLifeCycle()
    {
      awoken = false;
      started = false;
    }

    /// <summary>Awake on first activation, then OnEnable; or OnDisable and the end of its coroutines.</summary>
    internal void Activate(bool active)
    {
      if (active)
      {
        if (!awoken)
        {
          awoken = true;
          Host.Call(this, "Awake");
        }
        if (enabled)
        {
          Host.Call(this, "OnEnable");
        }
      }
      else
      {
        if (enabled)
        {
          Host.Call(this, "OnDisable");
        }
        Host.StopAll(this);
      }
    }
  }

  public sealed class Coroutine
  {
    internal readonly MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal AsyncOperation waiting;
    internal int frame;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
      this.owner = owner;
      stack.Push(routine);
    }

    /// <summary>Runs to the next yield: null waits a frame, an IEnumerator runs nested, an
    /// AsyncOperation waits until it is done.</summary>
    internal void Step()
    {
      frame = Host.frameCount;
      while (!done && stack.Count > 0)
      {
        IEnumerator top = stack.Peek();
        if (!top.MoveNext())
        {
          stack.Pop();
          continue;
        }
        if (top.Current is IEnumerator nested)
        {
          stack.Push(nested);
          continue;
        }
        waiting = top.Current as AsyncOperation;
        return;
      }
      done = true;
    }
  }

  public class Transform : Component
  {
    internal List<Transform> children = new List<Transform>();
    public Transform parent { get; internal set; }
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Vector3 localEulerAngles;

    /// <summary>
    /// This is the local rotation, with parents ignored; the engine's rotation is in world space.
    /// </summary>
    public Quaternion rotation
    {
      get => Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z);
      set => localEulerAngles = value.eulerAngles;
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// The local position is kept as it is, whereas the engine's SetParent by default keeps the
    /// world position and changes the local one.
    /// </summary>
    public void SetParent(Transform parent)
    {
      bool was = gameObject.activeInHierarchy;
      this.parent?.children.Remove(this);
      this.parent = parent;
      parent?.children.Add(this);
      if (was != gameObject.activeInHierarchy)
      {
        Host.ActivationChanged(gameObject, !was);
      }
    }
  }

  public class RectTransform : Transform
  {
    public Vector2 anchoredPosition;
    public Vector2 offsetMin;
    public Vector2 offsetMax;
    public Vector2 sizeDelta;
  }
}
