// Stand-in for NGUI's inventory example InvEquipment: the items worn, one per slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    private InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];

    // Puts the item in the slot and gives back what was there; an item of another slot is given back unworn.
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (slot == InvBaseItem.Slot.None || slot >= InvBaseItem.Slot._LastDoNotUse)
        {
            return item;
        }
        if (item != null && (item.baseItem == null || item.baseItem.slot != slot))
        {
            return item;
        }
        InvGameItem previous = mItems[(int)slot];
        mItems[(int)slot] = item;
        return previous;
    }

    public bool Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null)
        {
            return false;
        }
        return Replace(item.baseItem.slot, item) != item;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        if (slot == InvBaseItem.Slot.None || slot >= InvBaseItem.Slot._LastDoNotUse)
        {
            return null;
        }
        return mItems[(int)slot];
    }
}
