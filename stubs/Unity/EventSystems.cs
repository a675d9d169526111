// Stand-in for Unity: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (EventSystem, EventTrigger, pointer
// handlers) and the namespaces the game imports without using (SceneManagement, Experimental.Rendering).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public override void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public override void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    // current is never null (a plain instance unless set); IsPointerOverGameObject answers the host's pointerOverUI.
    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        public static bool pointerOverUI;
        public static EventSystem current
        {
            get { if (Object.IsNull(_current)) _current = new EventSystem(); return _current; }
            set { _current = value; }
        }
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }

    public abstract class AbstractEventData { }
    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    // The event types the game names, with Unity's values.
    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, Drag = 5, BeginDrag = 13, EndDrag = 14 }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        List<Entry> m_Delegates;
        public List<Entry> triggers
        {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        // Host: fires a pointer event on a UI object: the matching entries of every EventTrigger on it and the
        // pointer handlers (enter, exit, drag, end drag) of its components, with a new PointerEventData.
        public static void ExecuteUiEvent(GameObject target, EventTriggerType type)
        {
            var data = new PointerEventData(EventSystem.current);
            foreach (var c in target.GetComponents<Component>())
            {
                if (Object.IsNull(c) || Object.IsNull(target)) continue;
                var t = c as EventTrigger;
                if (t != null)
                    foreach (var e in t.triggers.ToArray())
                        if (e.eventID == type) e.callback.Invoke(data);
                switch (type)
                {
                    case EventTriggerType.PointerEnter: if (c is IPointerEnterHandler) ((IPointerEnterHandler)c).OnPointerEnter(data); break;
                    case EventTriggerType.PointerExit: if (c is IPointerExitHandler) ((IPointerExitHandler)c).OnPointerExit(data); break;
                    case EventTriggerType.Drag: if (c is IDragHandler) ((IDragHandler)c).OnDrag(data); break;
                    case EventTriggerType.EndDrag: if (c is IEndDragHandler) ((IEndDragHandler)c).OnEndDrag(data); break;
                }
            }
        }
    }
}

// A namespace exists in a referenced assembly only through a public type in it.
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Experimental.Rendering { public enum GraphicsFormat { None } }
