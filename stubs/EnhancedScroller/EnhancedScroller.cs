// Stand-in for the EnhancedScroller plug-in (EnhancedUI.EnhancedScroller): a small working virtualized vertical list.
// The delegate gives the cell count, the cell sizes and the views of the visible cells; views that leave the visible
// range are recycled by cellIdentifier. Jumps are immediate (no tweening). Its delegates are in
// src/EnhancedUI/EnhancedScroller/EnhancedScrollerDelegates.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, easeInBounce }

        public bool snapUseCellSpacing;
        [NonSerialized] public ScrollerScrolledDelegate scrollerScrolled;

        [NonSerialized] IEnhancedScrollerDelegate m_Delegate;
        [NonSerialized] Transform m_Container, m_RecycledHolder;
        [NonSerialized] readonly List<EnhancedScrollerCellView> m_Active = new List<EnhancedScrollerCellView>();
        [NonSerialized] readonly List<EnhancedScrollerCellView> m_Recycled = new List<EnhancedScrollerCellView>();
        [NonSerialized] float[] m_Sizes = new float[0];
        [NonSerialized] float[] m_Starts = new float[0];
        [NonSerialized] float m_ScrollPosition;

        public IEnhancedScrollerDelegate Delegate { get { return m_Delegate; } set { m_Delegate = value; } }
        public bool IsTweening { get { return false; } }

        /// <summary>How far the list is scrolled from its top; setting it shows the cells now in view.</summary>
        public float ScrollPosition { get { return m_ScrollPosition; } set { SetScrollPosition(value); } }

        /// <summary>The visible height: the scroller's RectTransform size.</summary>
        internal float ViewportSize { get { return transform is RectTransform rt ? Mathf.Max(0f, rt.sizeDelta.y) : 0f; } }
        internal float ContentSize { get { int n = m_Sizes.Length; return n == 0 ? 0f : m_Starts[n - 1] + m_Sizes[n - 1]; } }
        internal float ScrollSize { get { return Mathf.Max(0f, ContentSize - ViewportSize); } }

        void Awake() { EnsureContainer(); }

        // A finger dragged on the screen scrolls the list, as the plug-in's ScrollRect does (nothing is laid out headless, so
        // any drag while the list shows): dragged up, it shows the later cells.
        void Update()
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).deltaPosition.y != 0f) ScrollPosition += Input.GetTouch(0).deltaPosition.y;
        }

        public void ReloadData(float scrollPositionFactor = 0f)
        {
            EnsureContainer();
            foreach (EnhancedScrollerCellView v in m_Active.ToArray()) Recycle(v);
            int n = m_Delegate == null ? 0 : Math.Max(0, m_Delegate.GetNumberOfCells(this));
            m_Sizes = new float[n];
            m_Starts = new float[n];
            float at = 0f;
            for (int i = 0; i < n; i++)
            {
                m_Sizes[i] = Mathf.Max(0f, m_Delegate.GetCellViewSize(this, i));
                m_Starts[i] = at;
                at += m_Sizes[i];
            }
            SetScrollPosition(scrollPositionFactor * ScrollSize);
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnsureContainer();
            m_Recycled.RemoveAll(v => v == null);
            int i = m_Recycled.FindIndex(v => v.cellIdentifier == cellPrefab.cellIdentifier);
            if (i >= 0)
            {
                EnhancedScrollerCellView recycled = m_Recycled[i];
                m_Recycled.RemoveAt(i);
                return recycled;
            }
            return Instantiate(cellPrefab, m_Container);
        }

        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView v in m_Active.ToArray())
                if (v != null) v.RefreshCellView();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            int n = m_Sizes.Length;
            if (n == 0) { jumpComplete?.Invoke(); return; }
            int i = Mathf.Clamp(dataIndex, 0, n - 1);
            // The offsets place that point of the cell (cellOffset, 0..1 of its size) at that point of the view
            // (scrollerOffset, 0..1 of its size); the cells have no spacing between them.
            float pos = m_Starts[i] + cellOffset * m_Sizes[i] - scrollerOffset * ViewportSize;
            SetScrollPosition(pos);
            jumpComplete?.Invoke();
        }

        /// <summary>The cell at that distance from the top of the list.</summary>
        public int GetCellViewIndexAtPosition(float position)
        {
            int n = m_Sizes.Length;
            if (n == 0 || position < 0f) return 0;
            int lo = 0, hi = n - 1;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (position < m_Starts[mid] + m_Sizes[mid]) hi = mid;
                else lo = mid + 1;
            }
            return lo;
        }

        public void ClearAll()
        {
            foreach (EnhancedScrollerCellView v in m_Active) if (v != null) DestroyImmediate(v.gameObject);
            foreach (EnhancedScrollerCellView v in m_Recycled) if (v != null) DestroyImmediate(v.gameObject);
            m_Active.Clear();
            m_Recycled.Clear();
        }

        void SetScrollPosition(float value)
        {
            value = Mathf.Clamp(value, 0f, ScrollSize);
            bool changed = value != m_ScrollPosition;
            m_ScrollPosition = value;
            Layout();
            if (changed && scrollerScrolled != null)
            {
                float s = ScrollSize;
                scrollerScrolled(this, new Vector2(0f, s > 0f ? 1f - value / s : 1f), value);
            }
        }

        /// <summary>Recycles the views that left the view, asks the delegate for the cells that came into it, and places them.</summary>
        void Layout()
        {
            EnsureContainer();
            float top = m_ScrollPosition, bottom = m_ScrollPosition + ViewportSize;
            int n = m_Sizes.Length;
            var visible = new List<int>();
            for (int i = 0; i < n; i++)
            {
                float start = m_Starts[i], end = start + m_Sizes[i];
                if (start < bottom && (end > top || (m_Sizes[i] == 0f && start >= top))) visible.Add(i);
            }
            foreach (EnhancedScrollerCellView v in m_Active.ToArray())
                if (v == null) m_Active.Remove(v);
                else if (!visible.Contains(v.dataIndex) || m_Delegate == null) Recycle(v);
            if (m_Delegate == null) return;
            foreach (int i in visible)
            {
                if (m_Active.Exists(v => v.dataIndex == i)) continue;
                EnhancedScrollerCellView view = m_Delegate.GetCellView(this, i, i);
                if (view == null) continue;
                m_Recycled.Remove(view);
                view.dataIndex = i;
                view.transform.SetParent(m_Container, false);
                view.gameObject.SetActive(true);
                m_Active.Add(view);
            }
            m_Active.Sort((a, b) => a.dataIndex.CompareTo(b.dataIndex));
            for (int k = 0; k < m_Active.Count; k++)
            {
                EnhancedScrollerCellView v = m_Active[k];
                Vector3 p = new Vector3(0f, -m_Starts[v.dataIndex], 0f);
                v.transform.localPosition = p;
                if (v.transform is RectTransform rt) rt.sizeDelta = new Vector2(rt.sizeDelta.x, m_Sizes[v.dataIndex]);
                v.transform.SetSiblingIndex(k);
            }
            // The container is the scrolled content: it moves up as the list scrolls down.
            m_Container.localPosition = new Vector3(0f, m_ScrollPosition, 0f);
            if (m_Container is RectTransform crt) crt.sizeDelta = new Vector2(crt.sizeDelta.x, ContentSize);
        }

        void Recycle(EnhancedScrollerCellView v)
        {
            m_Active.Remove(v);
            if (v == null) return;
            v.transform.SetParent(m_RecycledHolder, false);
            v.gameObject.SetActive(false);
            if (!m_Recycled.Contains(v)) m_Recycled.Add(v);
        }

        void EnsureContainer()
        {
            if (m_Container != null && m_RecycledHolder != null) return;
            m_Container = Child("Container", true);
            m_RecycledHolder = Child("Recycled", false);
        }

        Transform Child(string childName, bool active)
        {
            Transform t = transform.Find(childName);
            if (t == null)
            {
                var go = new GameObject(childName, typeof(RectTransform));
                go.transform.SetParent(transform, false);
                if (go.transform is RectTransform rt) rt.sizeDelta = new Vector2(0f, 0f);
                t = go.transform;
            }
            t.gameObject.SetActive(active);
            return t;
        }
    }
}
