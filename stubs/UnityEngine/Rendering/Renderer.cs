// Stand-in for Unity's Renderer: holds its materials (material gives this renderer's own copy, the same one each time).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        // Id of the renderer that made its own materials; a copy made by Instantiate has another id and makes its own.
        private int ownerId;
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                Material[] copy = (Material[])m_Materials.Clone();
                if (copy.Length == 0)
                {
                    copy = new Material[1];
                }
                copy[0] = value;
                m_Materials = copy;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material material
        {
            get
            {
                MakeOwnMaterials();
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                ownerId = GetInstanceID();
            }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                ownerId = GetInstanceID();
            }
        }

        // On first use the shared materials are replaced by copies this renderer owns, as Unity does.
        private void MakeOwnMaterials()
        {
            if (ownerId == GetInstanceID() && m_Materials.Length > 0)
            {
                return;
            }
            Material[] own = new Material[m_Materials.Length > 0 ? m_Materials.Length : 1];
            for (int i = 0; i < own.Length; i++)
            {
                Material source = i < m_Materials.Length ? m_Materials[i] : null;
                own[i] = source != null ? new Material(source) : new Material(Shader.Find("Standard"));
                own[i].name = own[i].name + " (Instance)";
            }
            m_Materials = own;
            ownerId = GetInstanceID();
        }
    }
}
