using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One backpack slot. A struct: Human fills a new array of these in place, and a new value is an
/// empty slot (GameItemName.None).
/// </summary>
[System.Serializable]
public struct GameBackpackItemInfo
{
    public GameItemName gameItemName;
    public ObscuredInt itemCountOrAmmo;
    public bool isInfinite;
    public Weapon weapon;
}
