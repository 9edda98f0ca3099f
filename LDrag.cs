using UnityEngine;

/// <summary>
/// Swipe carousel: a horizontal drag over this collider moves to the next or previous item, and
/// the items root slides so the chosen item is centred. nowIndex is the chosen item.
/// </summary>
public class LDrag : MonoBehaviour
{
    [SerializeField]
    private Transform itemsRoot;
    [SerializeField]
    private int itemsCount;
    [SerializeField]
    private float itemSpacing = 500f;
    /// <summary>
    /// Drag distance needed to change the item.
    /// </summary>
    [SerializeField]
    private float swipeDistance = 50f;
    [SerializeField]
    private float slideSpeed = 10f;

    public int nowIndex;

    private float dragDistance;

    // NGUI sends OnPress and OnDrag to the collider under the finger.
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            dragDistance = 0f;
        }
        else
        {
            // Dragging left shows the next item, dragging right the previous one.
            if (dragDistance <= -swipeDistance && nowIndex < itemsCount - 1)
            {
                nowIndex++;
            }
            else if (dragDistance >= swipeDistance && nowIndex > 0)
            {
                nowIndex--;
            }
            dragDistance = 0f;
        }
    }

    void OnDrag(Vector2 delta)
    {
        dragDistance += delta.x;
    }

    void Update()
    {
        Vector3 target = new Vector3(-nowIndex * itemSpacing, itemsRoot.localPosition.y, itemsRoot.localPosition.z);
        itemsRoot.localPosition = Vector3.Lerp(itemsRoot.localPosition, target, Mathf.Clamp01(slideSpeed * Time.deltaTime));
    }
}
