// Stand-in for Unity's LineRenderer and Gradient: holds the line's points, widths and colour gradient.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public float startWidth = 1f;
        public float endWidth = 1f;
        public Gradient colorGradient = new Gradient();

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Gradient
    {
    }
}
