// Stand-in for UnityEngine.UI.ScrollRect (headless engine stand-in: a stored normalized position; nothing scrolls).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] bool m_Inertia = true;
        // Starts at the top left, where content anchored at the top of its viewport sits.
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, Mathf.Clamp01(value)); }
        }

        /// <summary>Nothing moves by itself here, so there is nothing to stop.</summary>
        public virtual void StopMovement() { }
    }
}
