// Stand-in for NGUI's UIPanel: holds its clipping offset, sorting order and alpha; draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
    public Vector2 clipOffset;
    public bool useSortingOrder;
    public int sortingOrder;
    [SerializeField] private float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }
}
