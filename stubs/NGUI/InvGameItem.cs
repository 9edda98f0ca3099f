// Stand-in for NGUI's inventory example InvGameItem: one owned item made from an InvBaseItem.
using UnityEngine;

/// <summary>
/// Never looked up by id; NGUI fills it from InvDatabase.FindByID.
/// </summary>
[System.Serializable]
public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Cursed,
        Damaged,
        Worn,
        Sturdy,
        Polished,
        Improved,
        Crafted,
        Superior,
        Enchanted,
        Epic,
        Legendary,
        _LastDoNotUse,
    }

    [SerializeField] private int mBaseItemID;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;
    private InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        mBaseItemID = id;
        mBaseItem = bi;
    }

    public int baseItemID
    {
        get { return mBaseItemID; }
    }

    public InvBaseItem baseItem
    {
        get { return mBaseItem; }
    }
}
