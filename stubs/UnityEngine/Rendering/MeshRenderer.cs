// Stand-in for Unity's MeshRenderer and SkinnedMeshRenderer: renderers that hold their mesh and bones.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }
}
