// Stand-in for TextMesh Pro (TMPro): text components with a simple size estimate in place of font layout.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// No font is loaded. The preferred size counts every glyph as half the font size wide (plus the character spacing,
    /// in em/100 as TMP gives it) and every line as 1.2 × the font size high.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_characterSpacing;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public float characterSpacing { get => m_characterSpacing; set => m_characterSpacing = value; }

        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (var line in m_text.Split('\n'))
                {
                    var w = line.Length * m_fontSize * (0.5f + m_characterSpacing / 100f);
                    if (w > widest) widest = w;
                }
                return widest;
            }
        }

        public float preferredHeight => m_text.Length == 0 ? 0f : m_text.Split('\n').Length * m_fontSize * 1.2f;
    }

    public class TextMeshProUGUI : TMP_Text
    {
        protected TextMeshProUGUI() { }
    }
}
