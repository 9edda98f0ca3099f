/*
 * Recolors every MeshRenderer under this object with materials from a serialized list of color and
 * material pairs, and records the applied color in usingColor. One overload steps through the list
 * in order and wraps back to the start. The other applies the first entry whose color matches the
 * requested one.
 */
using UnityEngine;

public class CarChangeColor : MonoBehaviour
{
    [SerializeField]
    private CarColorInfo[] carColorInfos;

    public CarColor usingColor;
    /// <summary>
    /// Index of the entry that the next parameterless ChangeColor call applies.
    /// </summary>
    private int colorIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Before any change, usingColor reports entry 0, although no material is applied here.
        if(carColorInfos.Length > 0)
        {
            usingColor = carColorInfos[0].carColor;
        }
    }

    public void ChangeColor()
    {
        Material material = carColorInfos[colorIndex].material;

        // usingColor is read before the index advances. With three entries, successive calls apply
        // 0, 1, 2, 0 and so on, so the first call re-applies entry 0.
        usingColor = carColorInfos[colorIndex].carColor;

        colorIndex++;
        colorIndex = colorIndex >= carColorInfos.Length ? 0 : colorIndex;

        MeshRenderer[] childrenMeshRenderers = GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer childrenMeshRendererIndex in childrenMeshRenderers)
        {
            childrenMeshRendererIndex.material = material;
        }
    }

    public void ChangeColor(CarColor carColor)
    {
        Material material = null;
        // Stops at the first match. If nothing matches, usingColor keeps its previous value.
        for(int i=0; i< carColorInfos.Length; i++)
        {
            if(carColorInfos[i].carColor == carColor)
            {
                material = carColorInfos[i].material;
                usingColor = carColorInfos[i].carColor;
                break;
            }
        }

        MeshRenderer[] childrenMeshRenderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer childrenMeshRendererIndex in childrenMeshRenderers)
        {
            childrenMeshRendererIndex.material = material;
        }
    }
}
