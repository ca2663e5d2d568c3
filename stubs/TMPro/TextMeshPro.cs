// Stand-in for TextMesh Pro (TMPro): the text component and the alignment that Benchmark03 sets.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public TextAlignmentOptions alignment;
        public float fontSize;
        public string text;
        public Color color;
    }

    public enum TextAlignmentOptions
    {
        Center
    }
}
