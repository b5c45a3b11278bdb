// Stand-in for the Unity engine: a plain replacement, written from this project's calls, that lets
// the scripts run outside Unity. UI elements hold their colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }
}
