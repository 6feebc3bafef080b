// Stand-in for Unity's UI package: a Text keeps its text, an Image its color.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}
