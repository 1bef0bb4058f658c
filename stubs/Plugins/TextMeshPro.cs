// Stand-in for TextMesh Pro (TMPro): text components holding a text and a colour, shown by the player's `show`.
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour, StandIn.IShownText
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private Color m_fontColor = Color.white;

        public string text { get { return m_text; } set { m_text = value; } }
        public Color color { get { return m_fontColor; } set { m_fontColor = value; } }

        string StandIn.IShownText.ShownText => m_text;
    }

    /// <summary>Text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Text in the world (a mesh renderer).</summary>
    public class TextMeshPro : TMP_Text { }
}
