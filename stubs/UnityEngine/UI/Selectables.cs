// Stand-in for the Unity engine (UnityEngine.UI / EventSystems / Events): Selectable, Button, Slider, Scrollbar and InputField, plain implementation.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// This stub holds only two of Unity's ColorBlock fields: the normal, highlighted, pressed and
    /// selected colors and the fade duration are absent.
    /// </summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color disabledColor;
        public float colorMultiplier;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f), colorMultiplier = 1f }; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;
        public ColorBlock colors = ColorBlock.defaultColorBlock;

        /// <summary>
        /// Setting this only stores the flag in this stub; Unity also clears the selection from a
        /// disabled selectable and updates its visual state.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
        // The editor fills the target graphic in when the component is added; a built scene may have skipped that.
        public Image image
        {
            get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        protected virtual void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        private void Set(float input)
        {
            float v = input < m_MinValue ? m_MinValue : input > m_MaxValue ? m_MaxValue : input;
            if (m_Value == v) return;
            m_Value = v;
            if (m_OnValueChanged != null) m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] private float m_Value;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = value < 0f ? 0f : value > 1f ? 1f : value;
                if (m_Value == v) return;
                m_Value = v;
                if (m_OnValueChanged != null) m_OnValueChanged.Invoke(v);
            }
        }
        public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = string.Empty;
        /// <summary>
        /// This stub only stores the text, with null kept as empty; Unity's setter also applies the
        /// character limit and raises onValueChanged.
        /// </summary>
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
