/*
 * Runs the party lobby screen. OpenMenu and CloseMenu swap between the party controls and the
 * normal start-game and room buttons, and they start or stop two repeating timers.
 * UpdatePlayersStatus fills the character, pet and info slots from TeamInfosManager.myTeamInfo,
 * keeping slot 0 for the local player. Ready and CancelReady update the local UI at once but
 * publish to the team chat channel only after a one-second delay. Incoming party events find a
 * slot by comparing each TeammateInfoUI's playerID, and CheckIsAllReady shows the team mode button
 * to the leader once everyone is ready.
 */
using UnityEngine;

public class GamePartyMenu : MonoBehaviour
{
    [SerializeField] CharactersManager charactersManager;
    [SerializeField] PetsManager petsManager;

    [SerializeField] GameObject leaveParty_Button;
    [SerializeField] GameObject ready_Button, cancelReady_Button;
    [SerializeField] GameObject startGameButton_BattleRoyaleMode_Single, startGameButton_BattleRoyaleMode_Team, startGameButton_CaptureMode;
    [SerializeField] GameObject teamGameModeButton;

    [SerializeField] GameObject roomButtons_Button, buttons;
    [SerializeField] GameObject[] players, pets;
    [SerializeField] TeammateInfoUI[] teammateInfoUIs;

    /// <summary>
    /// readyStatus is the local player's current choice and lastReadyStatus is the value last
    /// published; DelayUpdateReadyStatus sends only when they differ.
    /// </summary>
    bool readyStatus;
    bool lastReadyStatus;

    public void OpenMenu()
    {
        GameCommonProperties.MaxPlayersOfTeam = 4;

        leaveParty_Button.SetActive(true);
        ready_Button.SetActive(true);
        cancelReady_Button.SetActive(false);

        startGameButton_BattleRoyaleMode_Single.SetActive(false);
        startGameButton_BattleRoyaleMode_Team.SetActive(false);
        startGameButton_CaptureMode.SetActive(false);
        teamGameModeButton.SetActive(false);

        roomButtons_Button.SetActive(false);

        // 開始派隊長檢查隊員是否Ready，1秒間隔
        InvokeRepeating(nameof(CheckIsAllReady), 1f, 1f);
        // 開始派隊員確認隊長位置，3秒間隔
        InvokeRepeating(nameof(FindLeader), 3f, 3f);

        // Resetting both to false means the first Ready after opening counts as a change and gets
        // published.
        readyStatus = false;
        lastReadyStatus = false;
    }
    public void CloseMenu()
    {
        leaveParty_Button.SetActive(false);
        ready_Button.SetActive(false);
        cancelReady_Button.SetActive(false);

        startGameButton_BattleRoyaleMode_Single.SetActive(true);
        startGameButton_BattleRoyaleMode_Team.SetActive(true);
        startGameButton_CaptureMode.SetActive(true);
        teamGameModeButton.SetActive(false);

        roomButtons_Button.SetActive(true);

        // 中斷派隊長檢查隊員是否Ready
        CancelInvoke("CheckIsAllReady");
        // Both timers started in OpenMenu are stopped here so they don't keep firing after the
        // menu closes.
        CancelInvoke("FindLeader");

        readyStatus = false;
        lastReadyStatus = false;
    }
    public void OpenButtons()
    {
        buttons.SetActive(true);
    }
    public void CloseButtons()
    {
        buttons.SetActive(false);
    }

    public void UpdatePlayersStatus()
    {
        // playerNum is the next display slot and starts at 1. The local player's list entry uses
        // no slot; for example, with four slots and the list [A, me, B], A goes to slot 1, B to
        // slot 2, and i=3 clears slot 3.
        int playerNum = 1;
        for (int i = 0; i < players.Length; i++)
        {
            if (i < TeamInfosManager.myTeamInfo.teammateInfoList.Count)
            {
                if (PlayerInformation.GetPlayerNetworkID() != TeamInfosManager.myTeamInfo.teammateInfoList[i].playerId)
                {
                    players[playerNum].SetActive(true);
                    // The model and pet are spawned under this slot's transforms, the same targets
                    // PlayerChangeCharacter uses later.
                    charactersManager.InstantiateCharacter(TeamInfosManager.myTeamInfo.teammateInfoList[i].characterNum, players[playerNum].transform);
                    petsManager.InstantiatePet(TeamInfosManager.myTeamInfo.teammateInfoList[i].petNum, pets[playerNum].transform);
                    teammateInfoUIs[playerNum].gameObject.SetActive(true);
                    teammateInfoUIs[playerNum].SetPlayer(TeamInfosManager.myTeamInfo.teammateInfoList[i].playerId, TeamInfosManager.myTeamInfo.teammateInfoList[i].playerName,
                                                        TeamInfosManager.myTeamInfo.teammateInfoList[i].vip, TeamInfosManager.myTeamInfo.teammateInfoList[i].playerIsReady);
                    playerNum += 1;
                }
            }
            else
            {
                // Indexes past the end of the team list hide the leftover slots.
                players[playerNum].SetActive(false);
                teammateInfoUIs[playerNum].gameObject.SetActive(false);
                playerNum += 1;
            }
        }
    }
    public void LeaveParty()
    {
        // The message has the form "#LeaveParty/<id>/<name>". It must be sent before MyTeamChannel
        // is cleared below, or it would go to an empty channel name.
        ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#LeaveParty/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
        // The loop starts at 1 so the local player's own model stays visible; slot 0 only has its
        // ready flag reset.
        for (int i = 1; i < players.Length; i++)
        {
            players[i].SetActive(false);
        }
        for (int i = 0; i < teammateInfoUIs.Length; i++)
        {
            if (i == 0)
            {
                teammateInfoUIs[i].IsReady(false);
            }
            else
            {
                teammateInfoUIs[i].gameObject.SetActive(false);
            }
        }

        // An empty MyTeamID also makes any pending DelayUpdateReadyStatus skip publishing.
        PlayerInformation.MyTeamChannel = string.Empty;
        PlayerInformation.MyTeamID = string.Empty;

        ChatHandler.Instance.LeaveTeamChannels();

        CloseMenu();
    }
    public void PlayerLeaveParty(string playerID)
    {
        // 將離開的玩家從UI中關閉
        for (int i = 0; i < teammateInfoUIs.Length; i++)
        {
            // This relies on teammateInfoUIs and players sharing indexes, so the matching UI slot
            // and model are hidden together.
            if (teammateInfoUIs[i].playerID == playerID)
            {
                teammateInfoUIs[i].gameObject.SetActive(false);
                players[i].SetActive(false);
                break;
            }
        }

        // If the leader left, only the player ranked second removes them from the team info;
        // otherwise only the leader removes the leaver.
        if (TeamInfosManager.IsLeader(playerID))
        {
            if (TeamInfosManager.IsSecond(PlayerInformation.GetPlayerNetworkID()))
            {
                Debug.Log("我是顺位第二名玩家");

                TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
            }
        }
        else if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
        {
            Debug.Log("我是队长");

            TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
        }
    }

    public void Ready()
    {
        ready_Button.SetActive(false);
        cancelReady_Button.SetActive(true);

        // Slot 0 always shows the local player.
        teammateInfoUIs[0].IsReady(true);
        readyStatus = true;
        // Cancelling and then re-invoking restarts the one-second delay. For example, Ready
        // followed by CancelReady half a second later leaves readyStatus false, equal to
        // lastReadyStatus, so nothing is sent.
        CancelInvoke("DelayUpdateReadyStatus");
        Invoke("DelayUpdateReadyStatus", 1f);

        // The leader re-evaluates at once instead of waiting for the next repeating tick.
        CheckIsAllReady();
    }
    public void CancelReady()
    {
        ready_Button.SetActive(true);
        cancelReady_Button.SetActive(false);

        teammateInfoUIs[0].IsReady(false);
        readyStatus = false;
        CancelInvoke("DelayUpdateReadyStatus");
        Invoke("DelayUpdateReadyStatus", 1f);

        CheckIsAllReady();
    }
    void DelayUpdateReadyStatus()
    {
        // Nothing is published while the player isn't in a team, such as after LeaveParty.
        if (PlayerInformation.MyTeamID != string.Empty)
        {
            if (readyStatus != lastReadyStatus)
            {
                lastReadyStatus = readyStatus;
                if (lastReadyStatus)
                {
                    // The message has the form "#Party_PlayerReady/<id>/<name>"; the cancel form
                    // below uses "#Party_PlayerCancelReady".
                    ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Party_PlayerReady/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
                }
                else
                {
                    ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Party_PlayerCancelReady/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
                }
            }
        }
    }
    public void PlayerReady(string playerID, bool isReady)
    {
        // 找到玩家
        for (int i = 0; i < teammateInfoUIs.Length; i++)
        {
            if (teammateInfoUIs[i].playerID == playerID)
            {
                teammateInfoUIs[i].IsReady(isReady);
                break;
            }
        }

        // This re-checks after each remote ready change; on non-leaders the check does nothing.
        CheckIsAllReady();
    }
    void CheckIsAllReady()
    {
        // Only the leader ever toggles teamGameModeButton here.
        if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
        {
            // Every teammate is counted, including the leader, and each visible ready UI slot subtracts
            // one. The start option appears only when the two counts match exactly; for example, 3
            // teammates with 3 ready slots gives 0.
            int playerNum = TeamInfosManager.myTeamInfo.teammateInfoList.Count;

            for (int i = 0; i < teammateInfoUIs.Length; i++)
            {
                // Hidden slots don't count even if their ready flag stayed true, for example the
                // slot of a player who left.
                if (teammateInfoUIs[i].gameObject.activeSelf && teammateInfoUIs[i].isReady)
                {
                    playerNum -= 1;
                }
            }

            if (playerNum == 0)
            {
                teamGameModeButton.SetActive(true);
            }
            else
            {
                teamGameModeButton.SetActive(false);
            }
        }
    }

    public void PlayerChangeCharacter(string playerID, int characterNum, int petNum)
    {
        for (int i = 0; i < teammateInfoUIs.Length; i++)
        {
            if (teammateInfoUIs[i].playerID == playerID)
            {
                // The same index i selects both the player and pet transforms, matching the UI
                // slot.
                charactersManager.InstantiateCharacter(characterNum, players[i].transform);
                petsManager.InstantiatePet(petNum, pets[i].transform);
                break;
            }
        }
    }

    void FindLeader()
    {
        // Every three seconds, a non-leader who is not in a Photon room asks Photon's friend
        // lookup about the leader's ID.
        if (!TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
        {
            Debug.Log("寻找队长位置");
            if (PhotonNetwork.room == null)
            {
                PhotonNetwork.FindFriends(new string[] { TeamInfosManager.myTeamInfo.leaderID });
            }
        }
    }
}
