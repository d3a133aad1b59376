// Plain stand-in for TextMeshPro's UI text, measured 10 units a character and 20 a line.
using System.Linq;

namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Component
{
    public string text;

    public float preferredWidth => (text ?? "").Length * 10;
    public float preferredHeight => ((text ?? "").Count(c => c == '\n') + 1) * 20;
}
