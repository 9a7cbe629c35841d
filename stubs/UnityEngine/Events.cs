// Stand-in for Unity's events (UnityEngine.Events) and the pointer-handler interfaces of its event
// system (UnityEngine.EventSystems).
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Listeners added at run time: a copy made by Instantiate starts without them, as in Unity.
    [Serializable]
    public abstract class UnityEventBase<T> where T : Delegate
    {
        protected T calls;

        public void AddListener(T call) { calls = (T)Delegate.Combine(calls, call); }

        public void RemoveListener(T call) { calls = (T)Delegate.Remove(calls, call); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { if (calls != null) calls(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
