// Plain stand-in of the Unity engine's UI (Graphic, Text, Image, Slider, Toggle, Shadow): state and events only; Text changes go to the trace.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (value == null) value = "";
                if (m_Text == value) return;
                m_Text = value;
                // Every change is also written to the host's trace with the object's path, which
                // Unity's Text does not do. A null or unchanged value writes nothing.
                Engine.Trace("text " + Engine.PathOf(gameObject) + ": " + value);
            }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        float m_MinValue;
        float m_MaxValue = 1f;
        bool m_WholeNumbers;
        float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }

        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        // Clamped to the range and rounded when whole; listeners hear only a change.
        void Set(float input)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }
}
