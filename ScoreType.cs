/// <summary>
/// Kinds of earned points; each member's name is its localization key.
/// </summary>
public enum ScoreType
{
    KillEnemy,
    KnockoutEmeny,
    DamageEnemy,
    HealTeammate,
    DestroyVehicle
}
