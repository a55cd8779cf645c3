// Stand-in for UnityEngine.EventSystems' UIBehaviour, handler interfaces, event data and EventSystem (headless engine stand-in: no UI raycasts).
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of the UI components: a MonoBehaviour.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { }
    public interface IEndDragHandler : IEventSystemHandler { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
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

        void OnEnable() { s_Current = this; }
        void OnDisable() { if (s_Current == this) s_Current = null; }
    }
}
