/*
 * Issues sequential player IDs and team IDs, with the master client as the only issuer. RequestID
 * stores the callback and either answers at once on the master or sends an RPC to it. The master
 * replies to the sender with RequestCompleted. A teamSignNum of -1 always gets a fresh team ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon;
using ExitGames.Client.Photon;

public class IDManager : PunBehaviour
{
    public int now_ID_Index;
    public int now_TeamID_Index;
    public List<TeamSignIndex> teamSignIndex;

    /// <summary>
    /// Only the callback from the latest RequestID is kept; RequestCompleted invokes whichever was
    /// stored last.
    /// </summary>
    System.Action<int, int> callBack;

    public int GetID()
    {
        return now_ID_Index++;
    }

    public int GetTeamID()
    {
        return now_TeamID_Index++;
    }

    public int GetTeamID(int teamSignNum)
    {
        for (int i = 0; i < teamSignIndex.Count; i++)
        {
            if (teamSignNum == teamSignIndex[i].teamSignNum)
            {
                return teamSignIndex[i].teamID;
            }
        }
        // Example: the first call with sign 7 while the counter is 3 records 7 with team ID 3 and
        // returns 3, leaving the counter at 4. Later calls with 7 return 3.
        teamSignIndex.Add(new TeamSignIndex() { teamSignNum = teamSignNum, teamID = now_TeamID_Index });
        return now_TeamID_Index++;
    }

    public void RequestID(int teamSignNum, System.Action<int, int> _callBack)
    {
        callBack = _callBack;
        if (!PhotonNetwork.isMasterClient)
        {
            photonView.RPC("RequestToMasterClient", PhotonTargets.MasterClient, teamSignNum);
        }
        else
        {
            RequestCompleted(GetID(), teamSignNum == -1 ? GetTeamID() : GetTeamID(teamSignNum));
        }
    }

    [PunRPC]
    public void RequestToMasterClient(int teamSignNum, PhotonMessageInfo info)
    {
        photonView.RPC("RequestCompleted", info.sender, GetID(), teamSignNum == -1 ? GetTeamID() : GetTeamID(teamSignNum));
    }

    [PunRPC]
    public void RequestCompleted(int _id, int _teamID)
    {
        callBack.Invoke(_id, _teamID);
    }
}
