// Stands in for TextMeshPro's text components: the text is kept as set and read back; nothing is rendered.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string m_text = "";
        TMP_TextInfo m_textInfo;

        public TMP_FontAsset font;
        public int maxVisibleCharacters = 99999;

        public string text
        {
            get => m_text;
            set { m_text = value; m_textInfo = null; }
        }

        public void SetText(string sourceText) => text = sourceText;

        // The characters of the text after its rich-text tags are taken out, as the mesh would hold them.
        public TMP_TextInfo textInfo => m_textInfo ??= TMP_TextInfo.Parse(m_text);

        public void ForceMeshUpdate() => m_textInfo = TMP_TextInfo.Parse(m_text);

        // Hands the moved vertices to the renderer; nothing is drawn.
        public void UpdateVertexData() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_FontAsset : ScriptableObject { }
}
