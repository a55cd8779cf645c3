// Stand-in for UnityEngine.EventSystems' UIBehaviour, handler interfaces, event data and EventSystem (headless engine stand-in: no UI raycasts).
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of the UI components: a MonoBehaviour whose life-cycle methods subclasses override.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { }
    public interface IEndDragHandler : IEventSystemHandler { }
    public interface IScrollHandler : IEventSystemHandler { }
    public interface ISubmitHandler : IEventSystemHandler { }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool eligibleForClick { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        /// <summary>The EventSystem of the loaded scenes (the one last enabled, else the first live one).</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current != null && s_Current.isActiveAndEnabled) return s_Current;
                foreach (EventSystem es in Engine.Live<EventSystem>())
                    if (es.enabled) return es;
                return null;
            }
            set { s_Current = value; }
        }

        protected override void OnEnable() { s_Current = this; }
        protected override void OnDisable() { if (s_Current == this) s_Current = null; }
    }
}
