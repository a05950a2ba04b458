// Stand-in for Unity's UI (UnityEngine.UI): nothing is drawn here, so an image keeps its colour only.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class RawImage : Component
    {
        public Color color = new Color(1, 1, 1);
    }
}
