// Stand-in for NGUI's UIGrid: no layout, Reposition leaves the children where they are.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
    }
}
