// Stand-in for TextMeshPro's TextMeshProUGUI: a UI graphic that keeps its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
