// Stand-in for NGUI's inventory example UIItemStorage: a fixed number of item slots.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    private List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null;
    }

    // Puts the item in the slot and gives back what was there; past the last slot the item is given back.
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount)
        {
            return item;
        }
        while (mItems.Count <= slot)
        {
            mItems.Add(null);
        }
        InvGameItem previous = mItems[slot];
        mItems[slot] = item;
        return previous;
    }
}
