// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI (outside code, not rebuilt): a UI text that keeps its text; colour comes from UnityEngine.UI.Graphic.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
        public int maxVisibleCharacters = 99999;
    }
}
