/// <summary>
/// Serializable pairing of a team sign number with a team ID.
/// </summary>
[System.Serializable]
public class TeamSignIndex
{
    public int teamSignNum;
    public int teamID;
}
