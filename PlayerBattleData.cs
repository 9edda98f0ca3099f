/*
 * Holds one player's identity strings and match counters as a serializable record. The constructor
 * zeroes level, kill, death and score, and each Set method overwrites one field. The counters are
 * ObscuredInt, so plain ints convert on assignment.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PlayerBattleData
{
    public string id;
    public string name;
    public string teamID;
    public string armyGroupID;
    public ObscuredInt level;
    public ObscuredInt kill;
    public ObscuredInt death;
    public ObscuredInt score;

    public PlayerBattleData(string _id, string _name, string _teamID, string _armyGroupID)
    {
        id = _id;
        name = _name;
        teamID = _teamID;
        armyGroupID = _armyGroupID;
        level = 0;
        kill = 0;
        death = 0;
        score = 0;
    }

    public void SetLevel(int _level)
    {
        level = _level;
    }
    public void SetTeamID(string _teamID)
    {
        teamID = _teamID;
    }
    public void SetArmyGroupID(string _armyGroupID)
    {
        armyGroupID = _armyGroupID;
    }
    /// <summary>
    /// Replaces the stored count rather than adding to it, so callers pass the running total.
    /// </summary>
    public void SetKill(int _kill)
    {
        kill = _kill;
    }
    public void SetDeath(int _death)
    {
        death = _death;
    }
    public void SetScore(int _score)
    {
        score = _score;
    }

}
