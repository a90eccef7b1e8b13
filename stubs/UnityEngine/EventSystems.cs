// Stand-in for Unity: UnityEngine.EventSystems (UIBehaviour, the pointer handler interfaces, event data and
// EventSystem). The stand-in's input module (StandIn/UIInput.cs) raycasts and sends these events.
using System;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return m_Destroyed; }
    }

    public class BaseEventData
    {
        internal bool m_Used;
        public bool used { get { return m_Used; } }
        public void Use() { m_Used = true; }
        public GameObject selectedObject { get { return StandIn.UIInput.selected; } set { StandIn.UIInput.Select(value); } }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject rawPointerPress { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current { get { return s_Current != null ? s_Current : null; } set { s_Current = value; } }
        protected virtual void OnEnable() { if (s_Current == null) s_Current = this; }
        public GameObject currentSelectedGameObject { get { return StandIn.UIInput.selected; } }
        public void SetSelectedGameObject(GameObject selected) { StandIn.UIInput.Select(selected); }
        public bool IsPointerOverGameObject() { return StandIn.UIInput.Raycast(Input.mousePosition) != null; }
    }

    public abstract class BaseRaycaster : UIBehaviour { }
    public class StandaloneInputModule : UIBehaviour { }
}
