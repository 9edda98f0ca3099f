/// <summary>
/// What killed or hit a player; sent over the network as its int.
/// </summary>
public enum DeathCauses
{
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
    Burn,
    Explosion,
    Bombing,
    Poison,
    PoisonGas,
    FellDown,
    Drowned,
    Disconnect
}
