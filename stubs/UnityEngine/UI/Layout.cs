// Stand-in for UnityEngine.UI.LayoutElement and GridLayoutGroup (headless engine stand-in: stored values, nothing laid out).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] float m_PreferredWidth = -1, m_PreferredHeight = -1;
        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        /// <summary>
        /// The setter here only stores the size. Unity's setter also marks the layout for a
        /// rebuild.
        /// </summary>
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
    }
}
