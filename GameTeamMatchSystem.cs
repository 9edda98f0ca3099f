/*
 * Forms small parties inside a match room through chat messages. A team leader whose team is not
 * full announces every 5 seconds that it needs players. A player without a team answers with a
 * private join request, the leader adds them and replies with the team's ID, channel and members,
 * and the joiner adopts them. A player who gets no team within 10 seconds of the last announcement
 * it heard creates its own team. LeaveParty removes departing members, either by the leader or by
 * the second member when the leader leaves.
 */
using UnityEngine;
public class GameTeamMatchSystem : MonoBehaviour {
    public Human myHuman;
    private bool isSingleMode = false;

	// Use this for initialization
	void Start () {
        if (GameManager.gameMode != GameMode.Tutorial)
        {
            // A team ID carried into the match means the player is already grouped with friends.
            if (PlayerInformation.MyTeamID != string.Empty)
            {
                PlayerActiveValueInformation.IsPlayingWithFriend = true;

                if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
                {
                    
                }
            }
            else
            {
                PlayerActiveValueInformation.IsPlayingWithFriend = false;
                // A team-less player starts its own team after 10 s unless a party announcement
                // arrives first and resets the timer.
                Invoke("CreateNewTeam", 10.0f); 
            }

            // In single rooms the leader never advertises for players.
            if (PhotonNetwork.room.CustomProperties.ContainsKey("IsSingle") && (bool)PhotonNetwork.room.CustomProperties["IsSingle"] == true)
            {
                isSingleMode = true;
            }
            else
            {
                isSingleMode = false;
            }

            // Runs from time 0 every 5 s. The checks inside decide whether this player is a leader
            // that should advertise.
            InvokeRepeating("PartyNeedPlayer", 0.0f, 5.0f);
        }		
	}

    public void ResetGetLastMessageTime()
    {
        // Restarting the timer gives a pending join request 10 s to be answered before the player
        // gives up and creates its own team.
        CancelInvoke("CreateNewTeam");
        Invoke("CreateNewTeam", 10.0f); 
    }

    private void CreateNewTeam()
    {
        TeamInfosManager.MyTeamInfo_Create();
        if (GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
        {            
        }
        else
        {
            // Outside Capture and Battlefield modes, the army group is the same as the team.
            PlayerInformation.MyArmyGroupID = PlayerInformation.MyTeamID;
        }
        ChatHandler.Instance.JoinTeamChannel(PlayerInformation.MyTeamChannel);
        myHuman.FindMyTeam(PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID);
    }


    private void PartyNeedPlayer()
    {
        // Capture and Battlefield modes advertise on the army group channel, and other modes on
        // the room channel.
        if (!isSingleMode && PlayerInformation.MyTeamID != string.Empty && TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()) && !TeamInfosManager.TeamIsFull())
        {            
            //#Party_NeedPlayer/{teamLeaderID}
            if (GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                ChatHandler.Instance.Client.PublishMessage(ChatHandler.Instance.ArmyGroupChannelName, "#Party_NeedPlayer/" + PlayerInformation.GetPlayerNetworkID(), false);
            }
            else
            {
                ChatHandler.Instance.Client.PublishMessage(ChatHandler.Instance.RoomChannelName, "#Party_NeedPlayer/" + PlayerInformation.GetPlayerNetworkID(), false);
            }
            
        }
    }

    public void GetPartyNeedPlayerMessage(string teamLeaderID)
    {        
        //#JoinParty_Request/{playerID}/{playerName}/{characterID}/{petID}/{vipLv}
        ChatHandler.Instance.Client.SendPrivateMessage(teamLeaderID, "#JoinParty_Request/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName + "/" + PlayerInformation.UsingCharacter + "/" + PlayerInformation.UsingPet + "/" + PlayerInformation.VipLv, false);
        // Each announcement heard pushes team creation back another 10 s.
        ResetGetLastMessageTime();
    }

    public void GetJoinPartyRequestMessage(string playerID, string playerName, int characterNum, int petNum, int vip)
    {
        // Requests are refused when the team is full or the requester is already a member, so
        // repeat requests add no one twice.
        if (!TeamInfosManager.TeamIsFull() && !TeamInfosManager.IsMyTeam(playerID))
        {
            TeamInfosManager.MyTeamInfo_AddPlayer(playerID, playerName, characterNum, petNum, vip);
            //#JoinParty_Reply/{teamID}/{teamChannel}/{teammateInfoList}
            ChatHandler.Instance.Client.SendPrivateMessage(playerID, "#JoinParty_Reply/" + PlayerInformation.MyTeamID + "/" + PlayerInformation.MyTeamChannel + "/" + TeamInfosManager.myTeamInfo.GetTeammateInfoListToString(), false);
        }
    }

    public void GetJoinPartyReplyMessage(string teamID, string channel,string teammateInfoList)
    {        
        PlayerInformation.MyTeamID = teamID;
        PlayerInformation.MyTeamChannel = channel;
        if (GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
        {            
        }
        else
        {
            PlayerInformation.MyArmyGroupID = PlayerInformation.MyTeamID;
        }
        ChatHandler.Instance.JoinTeamChannel(PlayerInformation.MyTeamChannel);
        TeamInfosManager.MyTeamInfo_SyncTeamPlayerList(teammateInfoList);

        // Joining an existing team cancels the pending self-created team.
        CancelInvoke("CreateNewTeam");
        myHuman.FindMyTeam(PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID);
    }

    public void GetJoinPartyRejectMessage(string playerID)
    {
        TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
    }

    public void LeaveParty(string playerID, string teamID)
    {
        Debug.Log("LeaveParty");
        // Removals apply only in the waiting room or in Capture and Battlefield modes, and only
        // for this player's own team.
        if (GameManager.gameState == GameState.WaittingRoom || GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
        {

            if (teamID != string.Empty && teamID == PlayerInformation.MyTeamID)
            {
                // When the leader leaves, only the second member removes them. Otherwise only the
                // leader removes the departing player.
                if (TeamInfosManager.IsLeader(playerID))
                {
                    if (TeamInfosManager.IsSecond(PlayerInformation.GetPlayerNetworkID()))
                    {
                        TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
                    }
                }
                else if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
                {
                    TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
                }
            }
        }
    }
}
