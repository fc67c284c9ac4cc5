// Stand-in for the engine's event system (not the engine): the current selection, and the select,
// deselect and pointer events that the game's scripts handle.
using System.Linq;

namespace UnityEngine.EventSystems
{
  public class BaseEventData
  {
    public BaseEventData(EventSystem eventSystem)
    {
    }
  }

  public class PointerEventData : BaseEventData
  {
    public PointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }
  }

  public interface ISelectHandler
  {
    void OnSelect(BaseEventData eventData);
  }

  public interface IDeselectHandler
  {
    void OnDeselect(BaseEventData eventData);
  }

  public interface IPointerEnterHandler
  {
    void OnPointerEnter(PointerEventData eventData);
  }

  public interface IPointerExitHandler
  {
    void OnPointerExit(PointerEventData eventData);
  }

  public class EventSystem : MonoBehaviour
  {
    public static EventSystem current;

    public GameObject currentSelectedGameObject { get; private set; }

    /// <summary>Sends OnDeselect to the old selection's handlers and OnSelect to the new one's.</summary>
    public void SetSelectedGameObject(GameObject selected)
    {
      if (selected == currentSelectedGameObject)
      {
        return;
      }
      GameObject old = currentSelectedGameObject;
      currentSelectedGameObject = selected;
      BaseEventData data = new BaseEventData(this);
      foreach (IDeselectHandler handler in Handlers<IDeselectHandler>(old))
      {
        handler.OnDeselect(data);
      }
      foreach (ISelectHandler handler in Handlers<ISelectHandler>(selected))
      {
        handler.OnSelect(data);
      }
    }

    private static T[] Handlers<T>(GameObject target)
    {
      return target == null || !target.activeInHierarchy ? new T[0] : target.components.OfType<T>().ToArray();
    }

    private void OnEnable()
    {
      current = this;
    }
  }
}
