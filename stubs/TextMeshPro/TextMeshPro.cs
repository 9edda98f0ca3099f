// Stand-in for TextMeshPro's 3D text component (TMPro.TextMeshPro): holds its text and colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text { get; set; }

        public Color color { get; set; }
    }
}
