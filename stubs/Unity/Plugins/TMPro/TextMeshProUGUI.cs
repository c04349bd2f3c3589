// Stand-in for TextMesh Pro's TextMeshProUGUI: a UI text graphic with its string and font size.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] float m_FontSize = 36;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public float fontSize { get => m_FontSize; set => m_FontSize = value; }
    }
}
