/// <summary>
/// Team size for a match: either one or four players on each team.
/// </summary>
public enum MatchMode
{
    OnePlayerPerTeam,
    FourPlayerPerTeam
}
