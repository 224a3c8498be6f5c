// Stand-in for the engine's UI and TextMeshPro packages: plain holders of text, colour, sprite, value and state.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        /// <summary>
        /// Setting value here only clamps; the UI Slider also honours wholeNumbers and raises
        /// onValueChanged when the value changes, so no listener runs in this stub.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// A plain field here, while the UI Toggle's isOn setter also notifies its toggle group and
        /// fires onValueChanged.
        /// </summary>
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        /// <summary>
        /// Unlike the TextMeshPro dropdown, setting value here neither clamps it to the option
        /// count nor raises onValueChanged.
        /// </summary>
        public int value;
    }
}
