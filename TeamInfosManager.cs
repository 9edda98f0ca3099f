using System;
using UnityEngine;

/// <summary>
/// Holds the local player's party. myTeamInfo is a struct kept in a static field, so the
/// MyTeamInfo_ methods change it in place; GameMainMenu clears it with default(TeamInfo).
/// </summary>
public static class TeamInfosManager
{
    public static TeamInfo myTeamInfo;

    /// <summary>
    /// Starts a new party led by the local player: a fresh team ID, its chat channel, and a list
    /// holding only the leader.
    /// </summary>
    public static void MyTeamInfo_Create()
    {
        PlayerInformation.MyTeamID = PlayerInformation.GetPlayerNetworkID() + "_" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000);
        PlayerInformation.MyTeamChannel = "Team_" + PlayerInformation.MyTeamID;
        myTeamInfo = new TeamInfo(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, PlayerInformation.MyTeamID,
            PlayerInformation.MyTeamChannel, PlayerInformation.UsingCharacter, PlayerInformation.UsingPet, PlayerInformation.VipLv);
    }

    public static void MyTeamInfo_AddPlayer(string playerID, string playerName, int characterNum, int petNum, int vip)
    {
        myTeamInfo.AddPlayer(playerID, playerName, characterNum, petNum, vip);
    }

    public static void MyTeamInfo_RemovePlayer(string playerID)
    {
        myTeamInfo.RemovePlayer(playerID);
    }

    /// <summary>
    /// Replaces the list with the leader's "id|name|ready|character|pet|vip" entries joined by ','.
    /// </summary>
    public static void MyTeamInfo_SyncTeamPlayerList(string teammateInfoList)
    {
        myTeamInfo.SyncTeamPlayerList(teammateInfoList);
    }

    public static bool IsLeader(string playerID)
    {
        return myTeamInfo.teammateInfoList != null && myTeamInfo.leaderID == playerID;
    }

    /// <summary>
    /// The second member takes over when the leader leaves.
    /// </summary>
    public static bool IsSecond(string playerID)
    {
        return myTeamInfo.teammateInfoList != null && myTeamInfo.teammateInfoList.Count > 1 && myTeamInfo.teammateInfoList[1].playerId == playerID;
    }

    public static bool IsMyTeam(string playerID)
    {
        if (myTeamInfo.teammateInfoList == null)
        {
            return false;
        }
        for (int i = 0; i < myTeamInfo.teammateInfoList.Count; i++)
        {
            if (myTeamInfo.teammateInfoList[i].playerId == playerID)
            {
                return true;
            }
        }
        return false;
    }

    public static bool TeamIsFull()
    {
        return myTeamInfo.teammateInfoList != null && myTeamInfo.teammateInfoList.Count >= GameCommonProperties.MaxPlayersOfTeam;
    }
}
