// Stand-in for the Unity engine's UI (UnityEngine.UI): the Image that the buttons colour.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
        public bool raycastTarget = true;
    }
}
