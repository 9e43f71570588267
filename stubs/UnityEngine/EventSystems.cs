// Stand-in for the Unity engine: UnityEngine.EventSystems (not Unity's code; only the members this game calls).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems;

/// <summary>RaycastAll reports one result while Engine.PointerOverUI is set, else none.</summary>
public class EventSystem : MonoBehaviour
{
    private static EventSystem _current;

    public static EventSystem current
    {
        get
        {
            // With no EventSystem yet, this stub builds one on a new GameObject and returns it,
            // whereas Unity's EventSystem.current stays null until a scene object has enabled one.
            if (_current == null)
            {
                _current = new GameObject("EventSystem").AddComponent<EventSystem>();
            }
            return _current;
        }
        set => _current = value;
    }

    private void OnEnable() => _current = this;

    public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
    {
        raycastResults.Clear();
        if (Engine.PointerOverUI)
        {
            raycastResults.Add(new RaycastResult());
        }
    }

    public bool IsPointerOverGameObject() => Engine.PointerOverUI;
}

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem)
    {
    }
}

public class PointerEventData : BaseEventData
{
    public Vector2 position;
    public Vector2 delta;

    public PointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }
}

public struct RaycastResult
{
}

public interface IEventSystemHandler
{
}

public interface IPointerDownHandler : IEventSystemHandler
{
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler : IEventSystemHandler
{
    void OnPointerUp(PointerEventData eventData);
}

public interface IDragHandler : IEventSystemHandler
{
    void OnDrag(PointerEventData eventData);
}

public enum EventTriggerType
{
    PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag
}

/// <summary>Runs the callbacks of its entries for the pointer events it receives.</summary>
public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [Serializable]
    public class TriggerEvent : UnityEvent<BaseEventData>
    {
    }

    [Serializable]
    public class Entry
    {
        /// <summary>
        /// Only pointer down, pointer up and drag are handled in this stub, so an entry left at the
        /// default PointerClick never runs here, whereas Unity's EventTrigger also fires click,
        /// enter, exit and drag start and end events.
        /// </summary>
        public EventTriggerType eventID = EventTriggerType.PointerClick;
        public TriggerEvent callback = new TriggerEvent();
    }

    public List<Entry> triggers = new List<Entry>();

    private void Execute(EventTriggerType id, BaseEventData data)
    {
        foreach (Entry e in triggers.ToArray())
        {
            if (e.eventID == id)
            {
                e.callback?.Invoke(data);
            }
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
    public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
    public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
}
