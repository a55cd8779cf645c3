// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, Slider and Scrollbar (headless engine stand-in: values and change events; taps arrive via Selectable.Press).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

        /// <summary>Interactable, and no enabled CanvasGroup above it forbids it.</summary>
        public virtual bool IsInteractable()
        {
            // Walks the CanvasGroups of every ancestor up to the root. This stub's CanvasGroup has
            // no ignoreParentGroups, so nothing cuts the walk short the way it can in Unity.
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        /// <summary>
        /// A tap lifting on an object (called by Input): the click goes, as the EventSystem sends it, to the first
        /// object from there up the hierarchy that has an active IPointerClickHandler (Button presses, Toggle flips).
        /// </summary>
        internal static void Press(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var handlers = new List<IPointerClickHandler>();
                foreach (Component c in t.gameObject.GetComponents<Component>())
                    if (c is IPointerClickHandler h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
                if (handlers.Count == 0) continue;
                var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                foreach (IPointerClickHandler h in handlers)
                {
                    try { h.OnPointerClick(data); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
                return;
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        void PressButton()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            PressButton();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public Graphic graphic;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public bool isOn
        {
            get { return m_IsOn; }
            // Only stores the value and fires the event. Unity's setter also shows or hides the
            // graphic and tells a ToggleGroup, and neither exists in this stub.
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_FillRect;
        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; } }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }

        protected virtual void Set(float input) { Set(input, true); }

        /// <summary>
        /// Clamps, rounds, stores and notifies, but fillRect is never moved. Unity's Set also
        /// updates the fill and handle visuals.
        /// </summary>
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = ClampValue(input);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;
        [SerializeField] int m_NumberOfSteps;
        public int numberOfSteps { get { return m_NumberOfSteps; } set { m_NumberOfSteps = Math.Max(0, Math.Min(11, value)); } }

        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            // Only clamps and stores the value. This stub has no onValueChanged, whereas Unity's
            // Scrollbar raises one when the value changes.
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
