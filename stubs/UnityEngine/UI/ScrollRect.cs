// Stand-in for UnityEngine.UI.ScrollRect (headless engine stand-in: a stored normalized position whose change fires onValueChanged; nothing scrolls).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] Scrollbar m_HorizontalScrollbar;
        [SerializeField] Scrollbar m_VerticalScrollbar;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        // Starts at the top left, where content anchored at the top of its viewport sits.
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        [NonSerialized] Vector2 m_Velocity;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { SetNormalized(new Vector2(m_NormalizedPosition.x, value)); }
        }

        void SetNormalized(Vector2 v)
        {
            if (m_MovementType != MovementType.Unrestricted) v = new Vector2(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y));
            if (v == m_NormalizedPosition) return;
            m_NormalizedPosition = v;
            if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.Set(v.x, false);
            if (m_VerticalScrollbar != null) m_VerticalScrollbar.Set(v.y, false);
            m_OnValueChanged.Invoke(v);
        }

        public virtual void StopMovement() { m_Velocity = Vector2.zero; }
    }
}
