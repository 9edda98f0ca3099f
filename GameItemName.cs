/// <summary>
/// Every item a player can hold or pick up. Scripts send it over the network as its int and
/// Backpack clears a slot with a new GameBackpackItemInfo, so None must stay 0. The names are also
/// the prefab and sprite names.
/// </summary>
public enum GameItemName
{
    None,
    Pistol,
    Revolver,
    SawnOffShotgun,
    Shotgun,
    AK47,
    GatlingGun,
    SniperRifle,
    SniperRifle2,
    RPG,
    Molotov,
    TankGun,
    Medkit,
    Bandage,
    EnergyDrink,
    Lv1_Cap,
    Lv2_Cap,
    Lv3_Cap,
    Lv1_Clothing,
    Lv2_Clothing,
    Lv3_Clothing,
    Lv1_Shoes,
    Lv2_Shoes,
    Lv3_Shoes,
    ArmourPiercingBullets,
    ElectricShockBullets,
    MercuryBullets,
    GunGrip,
    GunSight,
    GunStock,
    TacticalGloves,
    Telescope
}
