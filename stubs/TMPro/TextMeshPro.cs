// Stand-in for TextMesh Pro (the text package), not TextMesh Pro itself: text components that keep their text, colour and size; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public virtual string text { get; set; } = "";

        public float fontSize { get; set; } = 36f;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    /// <summary>Text in the world, drawn by a mesh renderer in the engine.</summary>
    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>Text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
