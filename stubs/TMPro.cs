// Stand-in for TextMesh Pro (TMPro): a text on screen, with only the members that the game's
// scripts call.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; private set; } = "";

        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public float fontSize { get; set; } = 36;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
