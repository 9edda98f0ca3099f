/// <summary>
/// The match mode. Car tests (int)gameMode == 0 for the battle-royale match, and rooms carry the
/// mode by its name, so BattleRoyaleMode must stay first and the names must not change.
/// </summary>
public enum GameMode
{
    BattleRoyaleMode,
    CaptureMode,
    BattlefieldMode,
    Tutorial,
    TeamMode
}
