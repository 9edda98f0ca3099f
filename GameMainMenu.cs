/*
 * Drives the main menu's online matchmaking on Photon. A quick-match button sets the game mode and
 * team size, then the room list from the lobby is filtered by version, mode, age and open seats;
 * the remaining rooms are shuffled and the first that fits the player or party is joined,
 * otherwise a room is created with lobby-visible custom properties. Room names follow creator "/"
 * random suffix "/" RoomVersion, and the third segment is what the filter compares. Join and
 * create failures retry after a random delay, and OnJoinedRoom picks the scene from the room's
 * GameMode. Battlefield rooms are polled each second until enough players arrive, then are marked
 * started and loaded on every client.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameMainMenu : Photon.PunBehaviour
{
    /// <summary>
    /// Root object that OpenMenu and CloseMenu show and hide.
    /// </summary>
    public GameObject node;

    /// <summary>
    /// Mode buttons, hidden while a join or create is in flight and shown again when the
    /// battlefield poll finds no room.
    /// </summary>
    public GameObject buttons;

    /// <summary>
    /// Progress panel shown during matchmaking and hidden on disconnect or while the battlefield
    /// waiting panel is up.
    /// </summary>
    public GameObject messages;

    /// <summary>
    /// Update hides this once isJoinRoom is set and no room remains.
    /// </summary>
    public GameObject waitingMenu;

    public GameObject warnningMenu;

    [SerializeField]
    private UILabel playerCount_UILabel;

    [SerializeField]
    private UILabel playerName_UILabel;

    [SerializeField]
    private UIInput playerName_UIInput;

    /// <summary>
    /// When true, Update clears it and hides waitingMenu as soon as PhotonNetwork.room is null.
    /// </summary>
    bool isJoinRoom;

    /// <summary>
    /// Set whenever a join or create request goes out and cleared by OnJoinedRoom and
    /// OnDisconnectedFromPhoton; JoinRoom ignores calls while it is true.
    /// </summary>
    public bool isJoiningRoom;

    /// <summary>
    /// Room name that JoinRoom targets and JoinRoomRetry sends again; Awake clears it.
    /// </summary>
    [SerializeField]
    private string assignJoinRoomName;

    public GameNetworkInitialized gameNetworkInitialized;

    /// <summary>
    /// Used to leave the party when a non-leader gives up on an assigned room.
    /// </summary>
    public GamePartyMenu gamePartyMenu;

    /// <summary>
    /// Chosen by the FastMatch methods and CreateCustomRoom; decides the IsSingle flag on created
    /// rooms and which IsSingle rooms are accepted while matching.
    /// </summary>
    public MatchMode matchMode;

    /// <summary>
    /// Selects the filter branch, the GameMode room property and which max player count a created
    /// room gets.
    /// </summary>
    public GameMode gameMode;

    [SerializeField]
    private MessageWindow messageWindow;

    /// <summary>
    /// Waiting panel shown while a battlefield room has not started; UpdateRing receives the
    /// current player count.
    /// </summary>
    [SerializeField]
    private BattlefieldModeRoomStateInfoUI battlefieldModeRoomStateInfoUI;

    /// <summary>
    /// Time.time of the last Escape press that showed the exit prompt; a second press within 2
    /// seconds quits.
    /// </summary>
    float lastClickEscButtonTIme;

    /// <summary>
    /// Set by each FastMatch entry. The first time FindRoomAndJoin finds no room it clears this,
    /// reinitializes GameTime and searches once more before creating a room.
    /// </summary>
    bool needInitializedGameTime;

    /// <summary>
    /// Marks that the current join targets a named room, so JoinRoomFailedRetry resends to that
    /// name instead of matching afresh.
    /// </summary>
    bool isJoinAssignRoom;

    /// <summary>
    /// 加入房间失败重试计数备份
    /// </summary>
    int joinRoomFailedRetryCount;

    [SerializeField]
    private ShareSystem shareSystem;

    [SerializeField]
    private GameObject sharePlatformWindow;

    /// <summary>
    /// Runs on every menu load and resets session state so nothing from an earlier match leaks into
    /// matching: default four-per-team mode, normal time scale, a 0.02 s physics step, cleared
    /// channel and team IDs, honor, team info and chat channels. It also zeroes the stored
    /// battlefield kill counters.
    /// </summary>
    void Awake()
    {
        matchMode = MatchMode.FourPlayerPerTeam;
        GameCommonProperties.MaxPlayersOfTeam = 4;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;

        assignJoinRoomName = string.Empty;

        PlayerInformation.MyRoomChannel = string.Empty;
        PlayerInformation.MyTeamChannel = string.Empty;
        PlayerInformation.MyArmyGroupChannel = string.Empty;
        PlayerInformation.MyTeamID = string.Empty;
        PlayerInformation.MyArmyGroupID = string.Empty;
        PlayerInformation.Honor = 0;//荣誉
        TeamInfosManager.myTeamInfo = default(TeamInfo);

        ChatHandler.Instance.LeaveRoomChannels();
        ChatHandler.Instance.LeaveTeamChannels();
        ChatHandler.Instance.LeaveArmyGroupChannels();

        GameManager.wasInitializedRandomSeed = false;

        //BattlefieldMode重启击杀次数
        ObscuredPrefs.SetInt("BattlefieldMode_BlueForceKills", 0);
        ObscuredPrefs.SetInt("BattlefieldMode_RedForceKills", 0);
        ObscuredPrefs.Save();

        // CheckName cancels itself once the word filter is initialized, so this repeats only until
        // then.
        InvokeRepeating("CheckName", 1, 1);
    }

    /// <summary>
    /// Polls for the lost-room case and handles the double-press Escape exit.
    /// </summary>
    void Update()
    {
        if (isJoinRoom)
        {
            if (PhotonNetwork.room == null)
            {
                isJoinRoom = false;
                waitingMenu.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Example: a press at t=10 shows the prompt and records 10; a press at t=11.5 (1.5 <
            // 2) quits; a press at t=12.5 instead (2.5 ≥ 2) shows the prompt again and restarts
            // the window.
            if (Time.time - lastClickEscButtonTIme >= 2)
            {
                lastClickEscButtonTIme = Time.time;
                messageWindow.ShowMessage(Localization.Get("Click again to exit the game"));
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void OpenMenu()
    {
        node.SetActive(true);
    }

    public void CloseMenu()
    {
        node.SetActive(false);
    }

    /// <summary>
    /// Each FastMatch entry sets mode and team size before searching; setting
    /// needInitializedGameTime allows one GameTime reinitialization before a room is created.
    /// </summary>
    public void FastMatch_BattleRoyaleMode_OnePlayerPerTeam()
    {
        needInitializedGameTime = true;
        matchMode = MatchMode.OnePlayerPerTeam;
        gameMode = GameMode.BattleRoyaleMode;
        GameCommonProperties.MaxPlayersOfTeam = 1;
        FindRoomAndJoin();
    }

    public void FastMatch_BattleRoyaleMode_FourPlayerPerTeam()
    {
        needInitializedGameTime = true;
        matchMode = MatchMode.FourPlayerPerTeam;
        gameMode = GameMode.BattleRoyaleMode;
        GameCommonProperties.MaxPlayersOfTeam = 4;
        FindRoomAndJoin();
    }

    public void FastMatch_CaptureMode()
    {
        needInitializedGameTime = true;
        matchMode = MatchMode.FourPlayerPerTeam;
        gameMode = GameMode.CaptureMode;
        GameCommonProperties.MaxPlayersOfTeam = 4;
        FindRoomAndJoin();
    }

    /// <summary>
    /// 快速匹配-战场模式
    /// </summary>
    public void FastMatch_BattlefieldMode()
    {
        needInitializedGameTime = true;
        matchMode = MatchMode.FourPlayerPerTeam;
        gameMode = GameMode.BattlefieldMode;
        GameCommonProperties.MaxPlayersOfTeam = 4;
        FindRoomAndJoin();
    }

    /// <summary>
    /// Needs a connection and synced network time, since room ages are measured against
    /// GameTime.NowTime. Candidate rooms are gathered per mode, shuffled and checked against team
    /// constraints; the first fit is joined, and if none fits a room is created. Failures come back
    /// here through the retry callbacks.
    /// </summary>
    void FindRoomAndJoin()
    {
        if (PhotonNetwork.connected && GameTime.Instance.isSyncNetworkTime)
        {
            string joinRoomName = string.Empty;
            bool findRoom = false;

            RoomInfo[] roomList = PhotonNetwork.GetRoomList();

            //最近创建 并且满足匹配要求的房间-待检测进入
            List<RoomInfo> nearestlyCreatedRooms = new List<RoomInfo>();

            // Formatting with "yyyy-M-d HH:mm" and parsing back truncates the time to the minute,
            // the same format written into CreationTime, so ages compare whole minutes.
            DateTime nowTime = TimeTools.StringToDateTime(GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm"));

            for (int i = 0; i < roomList.Length; i++)
            {
                // Index 2 is the RoomVersion segment of the name format that CreateRoom writes
                // below.
                string[] roomInfo = roomList[i].Name.Split('/');
                bool findok = false;

                // Battlefield candidates need open seats, a matching version and mode,
                // IsCustomRoom false and an age under 20 minutes. They also need no IsStart key or
                // a present CanJoin key; the values of IsStart and CanJoin are checked later in
                // the selection loop.
                if (gameMode == GameMode.BattlefieldMode)
                {
                    //可加入的房间
                    if (roomList[i].PlayerCount < roomList[i].MaxPlayers &&
                   roomInfo[2] == PlayerInformation.RoomVersion &&
                   roomList[i].CustomProperties["GameMode"].ToString() == gameMode.ToString())
                    {
                        if ((roomList[i].CustomProperties.ContainsKey("IsCustomRoom")) && (bool)roomList[i].CustomProperties["IsCustomRoom"] == false)
                        {
                            if ((roomList[i].CustomProperties.ContainsKey("CreationTime")) && Mathf.Abs((float)(nowTime - TimeTools.StringToDateTime((string)roomList[i].CustomProperties["CreationTime"])).TotalMinutes) < 20)
                            {
                                if (roomList[i].CustomProperties.ContainsKey("IsStart"))
                                {
                                    if (roomList[i].CustomProperties.ContainsKey("CanJoin"))
                                    {
                                        findok = true;
                                    }
                                }
                                else
                                {
                                    findok = true;
                                }

                                if (findok)
                                {
                                    // ErrorRooms is a '|'-separated list whose entries split on
                                    // '/' into three room-name parts and a time. An entry naming
                                    // this room keeps the room out; other entries older than 20
                                    // minutes are dropped and the shorter list is written back.
                                    // Example: "A/x/v/t1|B/y/v/t2" while checking room B/y/v marks
                                    // the room as an error room and keeps A only if t1 is within
                                    // 20 minutes.
                                    string errorRooms = PlayerPrefs.GetString("ErrorRooms", string.Empty);
                                    Debug.Log("errorRooms : " + errorRooms);

                                    if (errorRooms == string.Empty)
                                    {
                                        nearestlyCreatedRooms.Add(roomList[i]);
                                    }
                                    else
                                    {
                                        string[] errorRoomsList = errorRooms.Split('|');

                                        string newErrorRoom = string.Empty;
                                        bool isErrorRoom = false;

                                        for (int iiii = 0; iiii < errorRoomsList.Length; iiii++)
                                        {
                                            string[] roomInfos = errorRoomsList[iiii].Split('/');

                                            if ((roomInfos[0] + "/" + roomInfos[1] + "/" + roomInfos[2]) == roomList[i].Name)
                                            {
                                                newErrorRoom += errorRoomsList[iiii];
                                                if (iiii < errorRoomsList.Length - 1)
                                                {
                                                    newErrorRoom += "|";
                                                }
                                                isErrorRoom = true;
                                            }
                                            else
                                            {
                                                if (Mathf.Abs((float)(nowTime - TimeTools.StringToDateTime(roomInfos[3])).TotalMinutes) <= 20)
                                                {
                                                    newErrorRoom += errorRoomsList[iiii];
                                                    if (iiii < errorRoomsList.Length - 1)
                                                    {
                                                        newErrorRoom += "|";
                                                    }
                                                }
                                            }
                                        }

                                        // Removes a separator left behind when the last entry was
                                        // dropped after a kept one had already added '|'.
                                        newErrorRoom = newErrorRoom.TrimEnd('|');

                                        // The room is added once, and only when no ErrorRooms
                                        // entry names it.
                                        if (!isErrorRoom)
                                        {
                                            nearestlyCreatedRooms.Add(roomList[i]);
                                        }

                                        // A length change means entries were dropped, so the
                                        // pruned list is saved only then.
                                        if (errorRooms.Length != newErrorRoom.Length)
                                        {
                                            Debug.Log("newErrorRoom : " + newErrorRoom);
                                            PlayerPrefs.SetString("ErrorRooms", newErrorRoom);
                                            PlayerPrefs.Save();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (gameMode == GameMode.CaptureMode)
                {
                    //可加入的房间
                    if (roomList[i].PlayerCount < roomList[i].MaxPlayers &&
                        (roomList[i].CustomProperties.ContainsKey("IsCustomRoom")) && (bool)roomList[i].CustomProperties["IsCustomRoom"] == false &&
                        roomInfo[2] == PlayerInformation.RoomVersion &&
                        roomList[i].CustomProperties["GameMode"].ToString() == gameMode.ToString())
                    {
                        nearestlyCreatedRooms.Add(roomList[i]);
                    }
                }
                else
                {
                    //可加入的房间
                    if (roomList[i].PlayerCount < roomList[i].MaxPlayers &&
                        (roomList[i].CustomProperties.ContainsKey("IsCustomRoom")) && (bool)roomList[i].CustomProperties["IsCustomRoom"] == false &&
                        roomInfo[2] == PlayerInformation.RoomVersion &&
                        roomList[i].CustomProperties["GameMode"].ToString() == gameMode.ToString())
                    {
                        if ((roomList[i].CustomProperties.ContainsKey("CreationTime")) && Mathf.Abs((float)(nowTime - TimeTools.StringToDateTime((string)roomList[i].CustomProperties["CreationTime"])).TotalMinutes) < 6)
                        {
                            nearestlyCreatedRooms.Add(roomList[i]);
                        }
                    }
                }
            }

            //生成随机顺序
            for (int i = 0; i < nearestlyCreatedRooms.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, nearestlyCreatedRooms.Count);
                RoomInfo temp = nearestlyCreatedRooms[index];
                nearestlyCreatedRooms[index] = nearestlyCreatedRooms[i];
                nearestlyCreatedRooms[i] = temp;
            }

            // The first candidate that passes the team checks wins. A party needs room for its
            // members: battlefield accepts PlayerCount ≤ MaxPlayers − 12, and four-per-team
            // accepts PlayerCount ≤ MaxPlayersPerRoom − 15. For example, with 40 max players a
            // party joins only when at most 28 are present.
            for (int i = 0; i < nearestlyCreatedRooms.Count; i++)
            {
                Debug.Log(nearestlyCreatedRooms[i].Name);

                if (gameMode == GameMode.BattlefieldMode)
                {
                    // A started battlefield room is joinable only when CanJoin is true; a room
                    // that has not started is open to anyone.
                    if ((nearestlyCreatedRooms[i].CustomProperties.ContainsKey("IsStart")) && (bool)nearestlyCreatedRooms[i].CustomProperties["IsStart"])
                    {
                        if ((nearestlyCreatedRooms[i].CustomProperties.ContainsKey("CanJoin")) && (bool)nearestlyCreatedRooms[i].CustomProperties["CanJoin"])
                        {
                            //单人
                            if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                            {
                                joinRoomName = nearestlyCreatedRooms[i].Name;
                                findRoom = true;
                                break;
                            }
                            else
                            {
                                //组队人数：所有队伍人数
                                if (nearestlyCreatedRooms[i].PlayerCount <= nearestlyCreatedRooms[i].MaxPlayers - 12)
                                {
                                    //房间人数+组队人数<最大玩家数
                                    joinRoomName = nearestlyCreatedRooms[i].Name;
                                    findRoom = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //未开始
                        //单人
                        if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                        {
                            joinRoomName = nearestlyCreatedRooms[i].Name;
                            findRoom = true;
                            break;
                        }
                        else
                        {
                            //组队人数：所有队伍人数
                            if (nearestlyCreatedRooms[i].PlayerCount <= nearestlyCreatedRooms[i].MaxPlayers - 12)
                            {
                                //房间人数+组队人数<最大玩家数
                                joinRoomName = nearestlyCreatedRooms[i].Name;
                                findRoom = true;
                                break;
                            }
                        }
                    }
                }
                else if (matchMode == MatchMode.OnePlayerPerTeam)
                {
                    // Solo matching accepts only rooms flagged IsSingle; four-per-team matching
                    // accepts only rooms flagged not single.
                    if ((bool)nearestlyCreatedRooms[i].CustomProperties["IsSingle"])
                    {
                        joinRoomName = nearestlyCreatedRooms[i].Name;
                        findRoom = true;
                        break;
                    }
                }
                else if (matchMode == MatchMode.FourPlayerPerTeam)
                {
                    //单人
                    if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                    {
                        if ((bool)nearestlyCreatedRooms[i].CustomProperties["IsSingle"] == false)
                        {
                            joinRoomName = nearestlyCreatedRooms[i].Name;
                            findRoom = true;
                            break;
                        }
                    }
                    else
                    {
                        //组队人数：所有队伍人数
                        if (nearestlyCreatedRooms[i].PlayerCount <= GameCommonProperties.MaxPlayersPerRoom - 15)
                        {
                            //房间人数+组队人数<最大玩家数
                            if ((bool)nearestlyCreatedRooms[i].CustomProperties["IsSingle"] == false)
                            {
                                joinRoomName = nearestlyCreatedRooms[i].Name;
                                findRoom = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (findRoom)
            {
                //进入该房间
                if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                {
                    PhotonNetwork.JoinRoom(joinRoomName);
                }
                else
                {
                    PhotonNetwork.JoinRoom(joinRoomName, TeamInfosManager.myTeamInfo.PlayerIDListToString());
                }
            }
            else
            {
                //找不到合适房间，创建一个
                if (needInitializedGameTime)
                {
                    needInitializedGameTime = false;
                    isJoiningRoom = true;
                    messages.SetActive(true);
                    buttons.SetActive(false);
                    GameTime.Instance.Initialized(FindRoomAndJoin_Wait);
                    return;
                }

                // IsSingle, IsCustomRoom, CreationTime and GameMode are listed in
                // CustomRoomPropertiesForLobby, which lets other clients' GetRoomList filters read
                // them. Battlefield rooms also start with IsStart and CanJoin false, which
                // CheckBattlefieldModeRoomState later flips.
                ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();

                if (matchMode == MatchMode.OnePlayerPerTeam)
                {
                    roomProperties.Add("IsSingle", true);
                }
                else if (matchMode == MatchMode.FourPlayerPerTeam)
                {
                    roomProperties.Add("IsSingle", false);
                }

                roomProperties.Add("IsCustomRoom", false);
                roomProperties.Add("CreationTime", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm"));
                switch (gameMode)
                {
                    case GameMode.BattleRoyaleMode:
                        roomProperties.Add("GameMode", "BattleRoyaleMode");
                        break;
                    case GameMode.CaptureMode:
                        roomProperties.Add("GameMode", "CaptureMode");
                        break;
                    case GameMode.Tutorial:
                        roomProperties.Add("GameMode", "Tutorial");
                        break;
                    case GameMode.BattlefieldMode:
                        roomProperties.Add("GameMode", "BattlefieldMode");
                        //标记模式是否开始
                        roomProperties.Add("IsStart", false);
                        //是否允许其他人加入
                        roomProperties.Add("CanJoin", false);
                        break;
                }

                //房间名经常重复，会报错，所以加入时间参数
                switch (gameMode)
                {
                    case GameMode.BattleRoyaleMode:
                    case GameMode.CaptureMode:
                    case GameMode.Tutorial:
                        if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                        {
                            PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                            new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode" } }, null);
                        }
                        else
                        {
                            // For a party, the member list without the leader is passed as the
                            // last CreateRoom argument when it is not null.
                            string[] playerIDList = TeamInfosManager.myTeamInfo.PlayerIDListToString_RemoveLeader();

                            if (playerIDList == null)
                            {
                                PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                                new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode" } }, null);
                            }
                            else
                            {
                                PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                                new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode" } }, null, playerIDList);
                            }
                        }
                        break;
                    case GameMode.BattlefieldMode:
                        if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
                        {
                            PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                            new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom_BattlefieldMode, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode", "IsStart", "CanJoin" } }, null);
                        }
                        else
                        {
                            string[] playerIDList = TeamInfosManager.myTeamInfo.PlayerIDListToString_RemoveLeader();

                            if (playerIDList == null)
                            {
                                PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                                new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom_BattlefieldMode, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode", "IsStart", "CanJoin" } }, null);
                            }
                            else
                            {
                                PhotonNetwork.CreateRoom(PlayerInformation.GetPlayerNetworkID() + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                                new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom_BattlefieldMode, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "IsSingle", "CreationTime", "GameMode", "IsStart", "CanJoin" } }, null, playerIDList);
                            }
                        }
                        break;
                }
            }
            // Reached after both a join and a create, so the progress panel replaces the mode
            // buttons either way.
            isJoiningRoom = true;
            messages.SetActive(true);
            buttons.SetActive(false);
        }
        else
        {
            // Without synced time nothing is sent; only a notice is shown.
            messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait"));
        }
    }

    /// <summary>
    /// Callback for GameTime.Initialized; integer Random.Range(0, 6) delays the next search by 0 to
    /// 5 whole seconds.
    /// </summary>
    void FindRoomAndJoin_Wait()
    {
        Invoke("FindRoomAndJoin", UnityEngine.Random.Range(0, 6));
    }

    /// <summary>
    /// Creates a named room marked IsCustomRoom true, which the fast-match filters reject, always
    /// in BattleRoyaleMode. CreaterName is added to the lobby properties. An empty team ID makes it
    /// a single-player room and switches matchMode and team size to match; otherwise it is a
    /// four-per-team room.
    /// </summary>
    public void CreateCustomRoom(string roomName)
    {
        if (GameTime.Instance.isSyncNetworkTime)
        {
            ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
            roomProperties.Add("CreaterName", PlayerInformation.MyName);

            if (PlayerInformation.MyTeamID == string.Empty)
            {
                roomProperties.Add("IsSingle", true);
                matchMode = MatchMode.OnePlayerPerTeam;
                GameCommonProperties.MaxPlayersOfTeam = 1;
            }
            else
            {
                roomProperties.Add("IsSingle", false);
                matchMode = MatchMode.FourPlayerPerTeam;
                GameCommonProperties.MaxPlayersOfTeam = 4;
            }

            roomProperties.Add("IsCustomRoom", true);
            roomProperties.Add("CreationTime", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm"));
            roomProperties.Add("GameMode", "BattleRoyaleMode");

            //房间名经常重复，会报错，所以加入时间参数
            if (PlayerInformation.MyTeamID == null || PlayerInformation.MyTeamID == string.Empty)
            {
                PhotonNetwork.CreateRoom(roomName + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "CreaterName", "IsSingle", "CreationTime", "GameMode" } }, null);
            }
            else
            {
                string[] playerIDList = TeamInfosManager.myTeamInfo.PlayerIDListToString_RemoveLeader();

                if (playerIDList == null)
                {
                    PhotonNetwork.CreateRoom(roomName + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                    new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "CreaterName", "IsSingle", "CreationTime", "GameMode" } }, null);
                }
                else
                {
                    PhotonNetwork.CreateRoom(roomName + "/" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
                    new RoomOptions { maxPlayers = (byte)GameCommonProperties.MaxPlayersPerRoom, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "CreaterName", "IsSingle", "CreationTime", "GameMode" } }, null, playerIDList);
                }
            }
        }
        else
        {
            messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait"));
        }
    }

    /// <summary>
    /// Joins a named room unless a join is already in flight. It resets the retry count and sets
    /// isJoinAssignRoom so failures retry this same name.
    /// </summary>
    public void JoinRoom(string _assignJoinRoomName)
    {
        Debug.Log("JoinRoom");

        if (!isJoiningRoom)
        {
            joinRoomFailedRetryCount = 0;
            assignJoinRoomName = _assignJoinRoomName;

            Debug.Log("正在加入指定房间：" + assignJoinRoomName);
            isJoinAssignRoom = true;
            isJoiningRoom = true;
            PhotonNetwork.JoinRoom(assignJoinRoomName);
        }
    }

    /// <summary>
    /// Delegates to CancelBattlefieldMode, so nothing happens when not in a room.
    /// </summary>
    public void LeaveRoom()
    {
        Debug.Log("LeaveRoom");

        CancelBattlefieldMode();
    }

    void JoinRoomRetry()
    {
        Debug.Log("重试加入房间：" + assignJoinRoomName);
        PhotonNetwork.JoinRoom(assignJoinRoomName);
    }

    public override void OnConnectedToMaster()
    {
        Debug.Log("OnConnectedToMaster-----------------------------------------");
    }

    /// <summary>
    /// Clearing isJoiningRoom lets JoinRoom work again after the connection drops.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        Debug.LogWarning("OnDisconnectedFromPhoton-----------------------------------------");

        isJoiningRoom = false;
        messages.SetActive(false);
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.LogWarning("OnFailedToConnectToPhoton-----------------------------------------");
    }

    /// <summary>
    /// Rejoins the typed "2v2" lobby after leaving a room, so the lobby room list that the next
    /// search reads comes from there.
    /// </summary>
    public override void OnLeftRoom()
    {
        Debug.LogWarning("OnLeftRoom-----------------------------------------");

        TypedLobby tl = new TypedLobby("2v2", LobbyType.Default);
        PhotonNetwork.JoinLobby(tl);
    }

    public override void OnLeftLobby()
    {
        Debug.LogWarning("OnLeftLobby-----------------------------------------");
    }

    /// <summary>
    /// 加入房间失败
    /// </summary>
    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("OnPhotonJoinRoomFailed-----------------------------------------");
        Invoke("JoinRoomFailedRetry", UnityEngine.Random.Range(2.01f, 4.01f));
    }

    /// <summary>
    /// For an assigned room the count goes 0 through 4, giving five resends; the next failure gives
    /// up. A non-leader party member also leaves the party, and everyone sees the failure notice.
    /// Without an assigned room a fresh search runs, which may create a room.
    /// </summary>
    void JoinRoomFailedRetry()
    {
        Debug.Log("加入房间失败，重试");

        if (isJoinAssignRoom)
        {
            if (joinRoomFailedRetryCount < 5)
            {
                JoinRoomRetry();
                joinRoomFailedRetryCount++;
            }
            else
            {
                isJoinAssignRoom = false;

                if (PlayerInformation.MyTeamID != string.Empty)
                {
                    if (!TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
                    {
                        gamePartyMenu.LeaveParty();
                        messageWindow.ShowMessage(Localization.Get("Failed to join room"));
                    }
                    else
                    {
                        messageWindow.ShowMessage(Localization.Get("Failed to join room"));
                    }
                }
                else
                {
                    messageWindow.ShowMessage(Localization.Get("Failed to join room"));
                }
            }
        }
        else
        {
            //找不到合适房间，创建一个
            FindRoomAndJoin();
        }
    }

    /// <summary>
    /// Clears both join flags, then chooses the scene from the room's GameMode; BattleRoyaleMode
    /// and any other value go to WaittingRoom. Battlefield rooms are checked once now and then
    /// every second, and the IsInvoking check prevents a second repeating schedule.
    /// </summary>
    public override void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom-----------------------------------------");
        isJoiningRoom = false;
        isJoinAssignRoom = false;

        //按模式加载对应场景
        switch ((string)PhotonNetwork.room.CustomProperties["GameMode"])
        {
            case "Tutorial":
                PhotonNetwork.LoadLevel("TutorialScene");
                break;
            case "CaptureMode":
                PhotonNetwork.LoadLevel("CaptureMode");
                break;
            case "BattlefieldMode":
                CheckBattlefieldModeRoomState();
                if (!IsInvoking("CheckBattlefieldModeRoomState"))
                {
                    InvokeRepeating("CheckBattlefieldModeRoomState", 1.0f, 1.0f);
                }
                break;
            default:
                PhotonNetwork.LoadLevel("WaittingRoom");
                break;
        }
    }

    /// <summary>
    /// A client that sees the threshold reached while IsStart is false sets IsStart and CanJoin
    /// true and makes itself master client; the threshold is 1 in offline mode. A started room
    /// stops polling, tells the other clients to load by RPC and loads itself. A room that has not
    /// started shows the waiting panel with the current count; with no room, polling stops and the
    /// buttons return.
    /// </summary>
    void CheckBattlefieldModeRoomState()
    {
        if (PhotonNetwork.room != null && PhotonNetwork.room.PlayerCount >= (GameNetworkInitialized.offlineMode ? 1 : GameCommonProperties.GameStartPlayersCount_BattlefieldMode) && !((bool)PhotonNetwork.room.CustomProperties["IsStart"]))
        {
            ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
            roomProperties.Add("IsStart", true);
            roomProperties.Add("CanJoin", true);
            PhotonNetwork.room.SetCustomProperties(roomProperties);

            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }

        if (PhotonNetwork.room != null)
        {
            if ((bool)PhotonNetwork.room.CustomProperties["IsStart"])
            {
                CancelInvoke("CheckBattlefieldModeRoomState");

                photonView.RPC("RPCLoadScene_BattlefieldMode", PhotonTargets.Others);
                PhotonNetwork.LoadLevel("BattlefieldMode");
            }
            else
            {
                //激活匹配类型界面
                battlefieldModeRoomStateInfoUI.OpenMenu();
                messages.SetActive(false);
                buttons.SetActive(false);

                //更新人员提示
                battlefieldModeRoomStateInfoUI.UpdateRing(PhotonNetwork.room.PlayerCount);
            }
        }
        else
        {
            CancelInvoke("CheckBattlefieldModeRoomState");
            battlefieldModeRoomStateInfoUI.CloseMenu();
            messages.SetActive(false);
            buttons.SetActive(true);
        }
    }

    /// <summary>
    /// Only acts inside a room: stops the poll, closes the waiting panel and leaves. A party leader
    /// also posts "#Party_LeaveRoom" on the team chat channel.
    /// </summary>
    public void CancelBattlefieldMode()
    {
        if (PhotonNetwork.room != null)
        {
            CancelInvoke("CheckBattlefieldModeRoomState");

            battlefieldModeRoomStateInfoUI.CloseMenu();
            PhotonNetwork.LeaveRoom();

            if (PlayerInformation.MyTeamID != string.Empty)
            {
                if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
                {
                    //通知朋友退出房间
                    ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Party_LeaveRoom", false);
                }
            }
        }
    }

    /// <summary>
    /// 创建房间失败
    /// </summary>
    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("OnPhotonCreateRoomFailed-----------------------------------------");
        Invoke("CreateRoomFailedRetry", UnityEngine.Random.Range(2.01f, 4.01f));
    }

    /// <summary>
    /// For party members only, Friends[0].Room is the room this client follows. Outside a room it
    /// joins that room when it is set; inside a room it leaves when that room is empty or differs
    /// from its own.
    /// </summary>
    public override void OnUpdatedFriendList()
    {
        Debug.Log("OnUpdatedFriendList-----------------------------------------------");

        if (PlayerInformation.MyTeamID != string.Empty)
        {
            if (PhotonNetwork.room == null)
            {
                if (PhotonNetwork.Friends[0].Room != string.Empty)
                {
                    JoinRoom(PhotonNetwork.Friends[0].Room);
                }
                else
                {
                    CancelInvoke("CheckBattlefieldModeRoomState");
                    battlefieldModeRoomStateInfoUI.CloseMenu();
                    PhotonNetwork.LeaveRoom();
                }
            }
            else
            {
                if (PhotonNetwork.Friends[0].Room != string.Empty)
                {
                    if (PhotonNetwork.room.Name != PhotonNetwork.Friends[0].Room)
                    {
                        CancelInvoke("CheckBattlefieldModeRoomState");
                        battlefieldModeRoomStateInfoUI.CloseMenu();
                        PhotonNetwork.LeaveRoom();
                    }
                }
                else
                {
                    CancelInvoke("CheckBattlefieldModeRoomState");
                    battlefieldModeRoomStateInfoUI.CloseMenu();
                    PhotonNetwork.LeaveRoom();
                }
            }
        }
    }

    /// <summary>
    /// A party leader or a solo player searches again; non-leader party members do nothing here.
    /// </summary>
    void CreateRoomFailedRetry()
    {
        Debug.Log("创建房间失败，重试");

        if (PlayerInformation.MyTeamID != string.Empty)
        {
            if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
            {
                FindRoomAndJoin();
            }
        }
        else
        {
            FindRoomAndJoin();
        }
    }

    /// <summary>
    /// A nonblank name is checked after removing spaces and "丶". A name with a blocked word, or an
    /// empty or whitespace-only one, reverts to the player's network ID; the input field is
    /// refreshed and a notice is shown in every case.
    /// </summary>
    public void ChangeName(string name)
    {
        if (name != null && name != string.Empty && name.Trim().Length > 0)
        {
            Debug.Log("昵称不能为空");
            if (!SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(name, new string[] { " ", "丶" })))
            {
                Debug.Log("改名成功");
                PlayerInformation.MyName = name;
                playerName_UIInput.value = PlayerInformation.MyName;
                messageWindow.ShowMessage(Localization.Get("Change name successful"));
            }
            else
            {
                Debug.Log("昵称含有敏感词");
                PlayerInformation.MyName = PlayerInformation.GetPlayerNetworkID();
                playerName_UIInput.value = PlayerInformation.MyName;
                messageWindow.ShowMessage(Localization.Get("Sensitive word in name"));
            }
        }
        else
        {
            Debug.Log("昵称不能为空");
            PlayerInformation.MyName = PlayerInformation.GetPlayerNetworkID();
            playerName_UIInput.value = PlayerInformation.MyName;
            messageWindow.ShowMessage(Localization.Get("Name can't be empty"));
        }
    }

    /// <summary>
    /// Waits until the word filter has loaded, checks the current name once, then stops repeating.
    /// </summary>
    void CheckName()
    {
        if (SenesitiveWord.isInitialized)
        {
            if (SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(PlayerInformation.MyName, new string[] { " ", "丶" })))
            {
                Debug.Log("昵称含有敏感词");
                PlayerInformation.MyName = PlayerInformation.GetPlayerNetworkID();
                playerName_UIInput.value = PlayerInformation.MyName;
                messageWindow.ShowMessage(Localization.Get("Sensitive word in name"));
            }
            CancelInvoke("CheckName");
        }
    }

    /// <summary>
    /// On the iPhone player this opens a store page; every other platform opens a web page.
    /// </summary>
    public void MoreGames()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_MORE_GAMES_APP_ID");
        }
        else
        {
            Application.OpenURL("games.example/more.html");
        }
    }

    /// <summary>
    /// Same split as MoreGames: a store page on the iPhone player, a web page elsewhere.
    /// </summary>
    public void UpdateGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
        }
        else
        {
            Application.OpenURL("http://203.0.113.10/download.html");
        }
    }

    /// <summary>
    /// Creates a one-seat Tutorial room without the time-sync check used by the match paths; once
    /// it is joined, OnJoinedRoom loads TutorialScene.
    /// </summary>
    public void EnterTutorialScene()
    {
        gameMode = GameMode.Tutorial;

        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("CreaterName", PlayerInformation.MyName);

        roomProperties.Add("IsSingle", true);

        roomProperties.Add("IsCustomRoom", false);
        roomProperties.Add("CreationTime", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm"));

        roomProperties.Add("GameMode", "Tutorial");

        //房间名经常重复，会报错，所以加入时间参数
        PhotonNetwork.CreateRoom("TutorialScene" + "/" + DateTime.Now.Millisecond +
            UnityEngine.Random.Range(0, 10000) + "/" + PlayerInformation.RoomVersion,
            new RoomOptions { maxPlayers = 1, CustomRoomProperties = roomProperties, CustomRoomPropertiesForLobby = new string[] { "IsCustomRoom", "CreaterName", "IsSingle", "CreationTime", "GameMode" } }, null);
    }

    /// <summary>
    /// Sent by the client that started a battlefield room; the scene check stops a client that has
    /// already left MainMenu from loading again.
    /// </summary>
    [PunRPC]
    void RPCLoadScene_BattlefieldMode()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            PhotonNetwork.LoadLevel("BattlefieldMode");
        }
    }
}
