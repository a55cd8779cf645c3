// Stand-in for UnityEngine.TextMesh, GUIText and Font (headless engine stand-in: state holders, no glyphs).
namespace UnityEngine
{

    public sealed class TextMesh : Component
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Color color { get; set; } = Color.white;
    }

    public sealed class GUIText : Behaviour
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
