// Stand-in for NGUI's inventory example UIItemSlot: the base of a slot showing one item.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);
}
