// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (the current one and its selected
// object), the event data and the pointer handler interfaces. No input module: a run calls a
// handler with a PointerEventData, as the EventSystem would when the pointer acts.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        GameObject selected;

        // The first enabled EventSystem, as in Unity.
        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => this.selected = selected;

        protected virtual void OnEnable() => systems.Add(this);
        protected virtual void OnDisable() => systems.Remove(this);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
