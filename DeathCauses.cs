/// <summary>
/// What killed or hit a player; sent over the network as its int.
/// </summary>
public enum DeathCauses
{
    Disconnect,
    Drowned,
    PoisonGas,
    Pistol,
    Revolver,
    SawnOffShotgun,
    Shotgun,
    AK47,
    GatlingGun,
    SniperRifle,
    SniperRifle2,
    RPG,
    FellDown,
    Molotov,
    Burn,
    Explosion,
    Bombing,
    Poison
}
