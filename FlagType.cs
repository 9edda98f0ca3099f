/// <summary>
/// Names a kind of flag; Airship is its only member, valued 0.
/// </summary>
public enum FlagType
{
    Airship
}
