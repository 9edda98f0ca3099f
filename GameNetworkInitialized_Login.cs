/*
 * Runs the main menu's login as a chain of timed polls that hand off to one another: the player ID
 * step repeats every 7 seconds and starts the server-version step, which starts the
 * Photon-connection step and a once-per-second status check. The steps share the
 * gotPlayerNetworkID, gotServerVersion and connectedToPhoton flags with the progress bar and the
 * status check, which reveals the menu buttons and chat panel once the needed steps are done.
 * Awake configures Photon and starts the chain along with repeating notice, restart and
 * server-address checks; the last two cancel the chain's timers and reload the scene.
 */
using System;
using UnityEngine;
using ExitGames.Client.Photon;
using LitJson;
using UnityEngine.SceneManagement;

public class GameNetworkInitialized_Login : Photon.PunBehaviour
{
    public string serverIPs;

    [SerializeField]
    private GameMainMenu gameMainMenu;
    [SerializeField]
    private FriendsListMenu friendsListMenu;
    [SerializeField]
    private TeammateInfoUI myTeammateInfoUI;

    //连接状态
    private bool gotServerVersion;
    private bool gotPlayerNetworkID;
    private bool connectedToPhoton;
    private bool connectedToChat;
    /// <summary>
    /// Set true only by CloseNetworkProgressBarUIAndOpenButtons and cleared whenever
    /// CheckConnectStatus finds the needed steps unfinished, so the delayed reveal of the buttons
    /// is scheduled at most once per successful connection.
    /// </summary>
    private bool isCloseNetworkProgressBarUIAndOpenButtons;

    [SerializeField]
    private GameObject fastMatchButton_Single_OnConnected_Swtich;
    [SerializeField]
    private GameObject fastMatchButton_Team_OnConnected_Swtich;

    //UI
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private GameObject connectToServerMessage;
    [SerializeField]
    private NetworkProgressBarUI networkProgressBarUI;
    [SerializeField]
    public string AndroidGameVersion = "1";
    [SerializeField]
    public string IOSGameVersion = "1";
    [SerializeField]
    private GameObject noticeGO;
    [SerializeField]
    private UILabel notice_UILabel;
    public string notice_cn = string.Empty;
    public string notice_en = string.Empty;

    [SerializeField]
    private GameObject idLimitMessage;

    [SerializeField]
    private UILabel gameVersion_UILabel;

    //聊天
    [SerializeField]
    private ChatMenu chatMenu;
    [SerializeField]
    private GameObject connectToChatServerMessage;

    //服务器
    [SerializeField]
    private GameObject chooseServer;

    //开发模式忽略版本号
    public bool isDevelopmentMode = false;

    [HideInInspector]
    public string _GameVersion = "1";
    public PhotonLogLevel Loglevel = PhotonLogLevel.Informational;
    

    void Awake()
    {
        // Chooses the Photon application ID and name server from PlayerInformation.NowServer; any
        // other value leaves the settings as they were. ConnectToPhoton repeats the same
        // assignment before each connection attempt.
        switch (PlayerInformation.NowServer)
        {
            case "cn":
                PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
                PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";
                break;
            case "us":
                PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_US";
                PhotonNetwork.networkingPeer.NameServerHost = "ns.exitgames.com";
                break;
        }
        serverIPs = PlayerInformation.ServerIPs;
        _GameVersion = AndroidGameVersion;
        if (Localization.language == "English")
        {
            gameVersion_UILabel.text = "V" + AndroidGameVersion;
        }
        else
        {
            gameVersion_UILabel.text = "V" + AndroidGameVersion;
        }
        // Starts with an empty bar, hidden buttons and hidden chat; only
        // CloseNetworkProgressBarUIAndOpenButtons reveals the buttons again.
        networkProgressBarUI.Initialized(0);
        isCloseNetworkProgressBarUIAndOpenButtons = false;
        chatMenu.gameObject.SetActive(false);
        buttons.SetActive(false);
        noticeGO.SetActive(true);

        PhotonNetwork.logLevel = Loglevel;
        PhotonNetwork.autoJoinLobby = true;
        PhotonNetwork.automaticallySyncScene = false;
        PhotonNetwork.autoCleanUpPlayerObjects = false;
        PhotonNetwork.QuickResends = 1;
        PhotonNetwork.MaxResendsBeforeDisconnect = 10;

        // Voice is kept from connecting or disconnecting by itself and is disconnected here.
        PhotonVoiceSettings.Instance.AutoConnect = false;
        PhotonVoiceSettings.Instance.AutoDisconnect = false;
        PhotonVoiceNetwork.Disconnect();

        // The static offlineMode outlives a scene reload, so once restartScene sets it true the
        // reloaded scene's Awake puts Photon into offline mode and the chain takes its offline
        // branches.
        PhotonNetwork.offlineMode = offlineMode;

        InitializedNetwork();
        // Timings: progress bar every second from 1.1 s, notice every 4 s from 2 s, restart and
        // server-address checks every 2 s from 3 s.
        InvokeRepeating("UpdateProgressBar", 1.1f, 1f);

        InvokeRepeating("UpdateNotice", 2f, 4f); //显示公告
        InvokeRepeating("restartScene", 3f, 2f); //检测重新登录游戏
        InvokeRepeating("CheckServerIP", 3f, 2f); //检测重新登录游戏
    }

    private void CheckID()
    {
        if (PhotonNetwork.AuthValues != null)
        {
            Debug.Log(PhotonNetwork.AuthValues.UserId);
        }

    }

    /// <summary>
    /// Turns the two-character sequence backslash-n in the notice text into real line breaks, so
    /// escaped notice strings display on separate lines.
    /// </summary>
    private void UpdateNotice()
    {
        if (Localization.language == "English")
        {
            notice_UILabel.text = notice_en.Replace("\\n", "\n");
        }
        else
        {
            notice_UILabel.text = notice_cn.Replace("\\n", "\n");
        }

    }

    public static bool offlineMode = false;
    /// <summary>
    /// Static, so once set it stays set across the reload and restartScene reloads at most once.
    /// </summary>
    private static bool isRestartScene;
    public bool isUS126;
    /// <summary>
    /// When isUS126 is set, stops the connection chain's timers, disconnects and reloads the scene
    /// with offlineMode switched on for the reloaded Awake.
    /// </summary>
    private void restartScene()
    {
        if (isUS126 && !isRestartScene)
        {
            CancelInvoke("CheckPhotonConnect");
            CancelInvoke("CheckPlayerNetworkID");
            CancelInvoke("CheckConnectStatus");
            CancelInvoke("CheckServerVersion");

            PhotonNetwork.Disconnect();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            isRestartScene = true;
            offlineMode = true;
            Debug.Log("restart sence!!!!");
        }
    }

    private void CheckServerIP()
    {
        // serverIPs holds the value read in Awake. If PlayerInformation.ServerIPs changes later,
        // the field takes the new value and the scene reloads.
        if (PlayerInformation.ServerIPs != serverIPs)
        {
            serverIPs = PlayerInformation.ServerIPs;
            CancelInvoke("CheckPhotonConnect");
            CancelInvoke("CheckPlayerNetworkID");
            CancelInvoke("CheckConnectStatus");
            CancelInvoke("CheckServerVersion");

            PhotonNetwork.Disconnect();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Debug.Log("restart sence!!!!");
        }
    }

    //检查网络连接是否成功
    private void CheckConnectStatus()
    {
        if (!PhotonNetwork.offlineMode)
        {
            connectedToChat = ChatHandler.Instance.IsConnected();

            //连接成功
            if (connectedToPhoton)
            {
                // The parent checks avoid reassigning an unchanged parent every second; connected
                // puts chooseServer under the main menu's node, connecting puts it beside the main
                // menu.
                if (chooseServer.transform.parent != gameMainMenu.node.transform)
                {
                    chooseServer.transform.parent = gameMainMenu.node.transform;
                }
                // Nothing is scheduled during a room join; the flag and IsInvoking checks keep
                // repeated one-second polls from stacking several delayed reveals.
                if (!gameMainMenu.isJoiningRoom && !isCloseNetworkProgressBarUIAndOpenButtons && !IsInvoking("CloseNetworkProgressBarUIAndOpenButtons"))
                {
                    Invoke("CloseNetworkProgressBarUIAndOpenButtons", 1);
                }
            }
            //连接中
            else
            {
                if (chooseServer.transform.parent != gameMainMenu.transform.parent)
                {
                    chooseServer.transform.parent = gameMainMenu.transform.parent;
                }
                // Outside a room join, a missing connection cancels a pending reveal and resets
                // the buttons, bar and flag, so the next successful poll schedules the reveal
                // again.
                if (!gameMainMenu.isJoiningRoom)
                {
                    CancelInvoke("CloseNetworkProgressBarUIAndOpenButtons");

                    buttons.SetActive(false);
                    networkProgressBarUI.Initialized(0);
                    isCloseNetworkProgressBarUIAndOpenButtons = false;
                }
            }
            //按钮显示了
            if (buttons.activeSelf)
            {
                if (connectedToChat)
                {
                    if (!chatMenu.gameObject.activeSelf)
                        chatMenu.gameObject.SetActive(true);

                    if (connectToChatServerMessage.activeSelf)
                        connectToChatServerMessage.SetActive(false);
                    else
                        return;
                }
                else
                {
                    if (chatMenu.gameObject.activeSelf)
                        chatMenu.gameObject.SetActive(false);

                    if (!connectToChatServerMessage.activeSelf)
                        connectToChatServerMessage.SetActive(true);
                    else
                        return;
                }
            }
        }
        else
        {
            // With no Photon connection in offline mode, readiness rests only on the ID and
            // version flags.
            if (gotPlayerNetworkID && gotServerVersion)
            {
                if (!gameMainMenu.isJoiningRoom && !isCloseNetworkProgressBarUIAndOpenButtons && !IsInvoking("CloseNetworkProgressBarUIAndOpenButtons"))
                {
                    Invoke("CloseNetworkProgressBarUIAndOpenButtons", 1);
                }
            }
            else
            {
                if (!gameMainMenu.isJoiningRoom)
                {
                    CancelInvoke("CloseNetworkProgressBarUIAndOpenButtons");

                    buttons.SetActive(false);
                    networkProgressBarUI.Initialized(0);
                    isCloseNetworkProgressBarUIAndOpenButtons = false;
                }
            }
        }

    }

    /// <summary>
    /// Called by the one-second delayed Invoke from CheckConnectStatus; setting the flag first
    /// blocks further scheduling until an unfinished step clears it.
    /// </summary>
    private void CloseNetworkProgressBarUIAndOpenButtons()
    {
        isCloseNetworkProgressBarUIAndOpenButtons = true;
        buttons.SetActive(true);
        noticeGO.SetActive(true);
        networkProgressBarUI.Close();
    }

    //更新进度条(服务器, 服务器IP、ID)
    private void UpdateProgressBar()
    {
        //不是单机模式
        if (!PhotonNetwork.offlineMode)
        {
            if (networkProgressBarUI.gameObject.activeSelf)
            {
                // Each finished step adds a third: ID and version done but not yet connected gives
                // 2/3, about 0.667. The bar only updates while it is visible.
                float maxValuePerConnectStep = 1f / 3;
                float currentValue = 0f;

                currentValue += gotServerVersion ? maxValuePerConnectStep : 0;
                currentValue += gotPlayerNetworkID ? maxValuePerConnectStep : 0;
                currentValue += connectedToPhoton ? maxValuePerConnectStep : 0;

                networkProgressBarUI.SetTargetSliderValue(currentValue);
            }
        }
        else
        {
            if (networkProgressBarUI.gameObject.activeSelf)
            {
                // Offline there are two steps of 0.5 each, so ID plus version gives 1.
                float maxValuePerConnectStep = 0.5f;
                float currentValue = 0f;

                currentValue += gotServerVersion ? maxValuePerConnectStep : 0;
                currentValue += gotPlayerNetworkID ? maxValuePerConnectStep : 0;

                networkProgressBarUI.SetTargetSliderValue(currentValue);
            }
        }

    }


    private void InitializedNetwork()
    {
        // Starts step one; it repeats every 7 seconds until it or the GetPlayerNetworkID callback
        // cancels it.
        InvokeRepeating("CheckPlayerNetworkID", 0f, 7f);
    }

    //第一步，检查是否有ID，没有则申请一个ID，有的话就向服务器查询这个ID是否合法
    private void CheckPlayerNetworkID()
    {
        Debug.Log("检测玩家ID");
        // With no stored ID while online, GameNetwork is asked for a new one and the coroutine
        // hands the reply to GetPlayerNetworkID; each 7-second repeat starts another request until
        // a reply cancels the timer. Offline this check is skipped even with no stored ID.
        if (PlayerInformation.GetPlayerNetworkID() == string.Empty && !PhotonNetwork.offlineMode)
        {
            Debug.Log("新用户，获取新ID");
            StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetNewID(GetPlayerNetworkID));
        }
        else
        {
            Debug.Log("已有玩家ID，跳过");
            gotPlayerNetworkID = true;
            CancelInvoke("CheckPlayerNetworkID");

            if (!PhotonNetwork.offlineMode && PlayerInformation.GetPlayerNetworkID() == "3268")
            {      //刚体验完游戏没有存储到服务器的ID
                PlayerInformation.SetPlayerNetworkID(string.Empty);
                PlayerInformation.MyName = string.Empty;
                // Clearing the stored ID and name before reloading makes the reloaded Awake treat
                // the player as new and request a fresh ID.
                PhotonNetwork.Disconnect();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }

            // The player ID becomes the Photon user ID here, before CheckServerVersion starts the
            // connection step.
            PhotonNetwork.AuthValues = new AuthenticationValues(PlayerInformation.GetPlayerNetworkID());
            friendsListMenu.SetMyID();

            myTeammateInfoUI.gameObject.SetActive(true);
            myTeammateInfoUI.SetPlayer(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, PlayerInformation.VipLv, false);

            // Clears the version flag so the bar drops that step, then starts step two, polling
            // every 7 seconds.
            gotServerVersion = false;
            InvokeRepeating("CheckServerVersion", 0f, 7f);
        }
    }

    /// <summary>
    /// Reply callback for the new-ID request; the gotPlayerNetworkID guard makes it act once even
    /// when overlapping requests from earlier polls also answer. The trimmed reply is stored as
    /// both the ID and the display name.
    /// </summary>
    private void GetPlayerNetworkID(string text)
    {
        if (!gotPlayerNetworkID)
        {
            gotPlayerNetworkID = true;
            CancelInvoke("CheckPlayerNetworkID");

            PlayerInformation.SetPlayerNetworkID(text.Trim());
            PlayerInformation.MyName = text.Trim();

            PhotonNetwork.AuthValues = new AuthenticationValues(PlayerInformation.GetPlayerNetworkID());
            friendsListMenu.SetMyID();

            myTeammateInfoUI.gameObject.SetActive(true);
            myTeammateInfoUI.SetPlayer(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, PlayerInformation.VipLv, false);

            gotServerVersion = false;
            InvokeRepeating("CheckServerVersion", 0f, 7f);
        }

    }

    //第二步，获取服务器合法版本号，并检查玩家版本是否合法
    private void CheckServerVersion()
    {
        Debug.Log("检测版本号");

        // Reset on each poll so the bar shows the version step unfinished until a version is
        // known.
        gotServerVersion = false;

        if (!PhotonNetwork.offlineMode)
        {
            // A cached RoomVersion skips the request and goes straight to step three; otherwise
            // GetServerVersionAndLimitID passes its reply to GetServerVersion.
            if (PlayerInformation.RoomVersion == null || PlayerInformation.RoomVersion == string.Empty)
            {
                Debug.Log("未获取版本号");
                StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetServerVersionAndLimitID(GetServerVersion));
            }
            else
            {
                Debug.Log("已获取版本号");

                CancelInvoke("CheckServerVersion");

                gotServerVersion = true;
                // Cleared so that only CheckPhotonConnect or OnJoinedLobby marks the connection
                // step done.
                connectedToPhoton = false;

                //显示连接界面
                noticeGO.SetActive(true);

                // Step three polls every 7 seconds; the IsInvoking check stops repeated passes
                // through here from creating duplicate once-per-second status timers.
                InvokeRepeating("CheckPhotonConnect", 0f, 7f);
                if (!IsInvoking("CheckConnectStatus"))
                {
                    InvokeRepeating("CheckConnectStatus", 1f, 1f);
                }
            }
        }
        else
        {
            // Offline there is no server to ask, so a fixed RoomVersion is stored and the same
            // path into step three follows.
            PlayerInformation.RoomVersion = "IOSTest";

            Debug.Log("已获取版本号");

            CancelInvoke("CheckServerVersion");

            gotServerVersion = true;
            connectedToPhoton = false;

            //显示连接界面
            noticeGO.SetActive(true);

            InvokeRepeating("CheckPhotonConnect", 0f, 7f);
            if (!IsInvoking("CheckConnectStatus"))
            {
                InvokeRepeating("CheckConnectStatus", 1f, 1f);
            }
        }

    }

    private void GetServerVersion(string message)
    {
        // Acts only while no RoomVersion is cached, so a reply arriving after one is stored is
        // ignored.
        if (PlayerInformation.RoomVersion == null || PlayerInformation.RoomVersion == string.Empty)
        {
            gotServerVersion = true;
            CancelInvoke("CheckServerVersion");

            // The reply is split at '-': in the part before it, the second '|' field is the player
            // ID limit; the part after it is a '/'-separated list of 'client|room' version pairs.
            // E.g. "x|5000-1|A/2|B" with _GameVersion "2" sets RoomVersion to "B" and the limit to
            // 5000. The reply needs a '-' and a numeric limit, or the indexing or int.Parse
            // throws.
            string[] array1 = message.Split('-');
            string[] array2 = array1[0].Split('|');
            string[] array3 = array1[1].Split('/');
            bool hasVersion = false;
            for (int i = 0; i < array3.Length; i++)
            {
                string[] array4 = array3[i].Split('|');
                if (array4[0] == _GameVersion)
                {
                    hasVersion = true;
                    // In development mode a match is still searched for but RoomVersion stays
                    // unset, and the check below lets the player through even without a match.
                    if (!isDevelopmentMode)
                    {
                        PlayerInformation.RoomVersion = array4[1];
                    }
                    break;
                }


            }
            Debug.Log(hasVersion);
            if (hasVersion || isDevelopmentMode)
            {
                // Player IDs numerically above the limit are refused: with limit 5000, ID 4999
                // goes on to step three and 5001 gets the ID-limit message. The stored ID must
                // parse as an integer.
                if (int.Parse(PlayerInformation.GetPlayerNetworkID()) <= int.Parse(array2[1]))
                {
                    connectedToPhoton = false;

                    //显示连接界面
                    noticeGO.SetActive(true);

                    InvokeRepeating("CheckPhotonConnect", 0f, 7f);
                    if (!IsInvoking("CheckConnectStatus"))
                    {
                        InvokeRepeating("CheckConnectStatus", 1f, 1f);
                    }
                }
                else
                {
                    // Closing the bar and stopping the bar and status timers leaves the buttons
                    // hidden, ending the login here.
                    idLimitMessage.SetActive(true);

                    noticeGO.SetActive(true);

                    networkProgressBarUI.Close();

                    CancelInvoke("UpdateProgressBar");

                    CancelInvoke("CheckConnectStatus");

                    return;
                }
            }
            else
            {
                // No matching client version: the main menu's warning shows and the login stops
                // the same way as in the ID-limit case.
                gameMainMenu.warnningMenu.SetActive(true);
                noticeGO.SetActive(true);

                networkProgressBarUI.Close();

                CancelInvoke("UpdateProgressBar");

                CancelInvoke("CheckConnectStatus");

                return;
            }
        }
    }

    //第三步，连接Photon服务器
    private void CheckPhotonConnect()
    {
        Debug.Log("检测Photon服务器连接");
        // Not connected and online starts a connection attempt and checks again in 7 seconds.
        // Otherwise, offline included, the Photon step is marked done, the lobby is joined after 1
        // s and chat is connected after 2 s if needed.
        if (!PhotonNetwork.connected && !PhotonNetwork.offlineMode)
        {
            ConnectToPhoton();
        }
        else
        {
            Debug.Log("已连接到Photon服务器");

            connectedToPhoton = true;

            Invoke("DelayJoinLobby", 1f);
            CancelInvoke("CheckPhotonConnect");

            if (!ChatHandler.Instance.IsConnected())
            {
                Invoke("DelayConnectChat", 2f);
            }
            else
            {
                Debug.Log("已连接到Chat服务器");
            }
        }
    }

    public override void OnConnectedToPhoton()
    {
        Debug.Log("---OnConnectedToPhoton---");
    }
    public override void OnConnectedToMaster()
    {
        Debug.Log("---OnConnectedToMaster---");
    }

    public override void OnJoinedLobby()
    {
        Debug.Log("OnJoinedLobby-----------------------------------------");

        // Covers a connection that finishes between polls: the first lobby join completes step
        // three as CheckPhotonConnect does. Later joins, such as the one DelayJoinLobby makes,
        // find the flag set and do nothing.
        if (!connectedToPhoton)
        {
            connectedToPhoton = true;

            Invoke("DelayJoinLobby", 1f);
            CancelInvoke("CheckPhotonConnect");

            Debug.Log("成功连接到Photon服务器");

            Invoke("DelayConnectChat", 2f);
        }
    }
    private void DelayJoinLobby()
    {
        // Joins a default-type lobby named "2v2"; autoJoinLobby, set in Awake, produces the first
        // OnJoinedLobby after connecting.
        TypedLobby typedLobby = new TypedLobby("2v2", LobbyType.Default);
        PhotonNetwork.JoinLobby(typedLobby);
    }
    private void DelayConnectChat()
    {
        if (!ChatHandler.Instance.IsConnected())
        {
            ChatHandler.Instance.Connect();
        }
    }

    public override void OnLeftLobby()
    {
        Debug.Log("OnLeftLobby-----------------------------------------");
    }

    //Photon服务器连接方法
    private void ConnectToPhoton()
    {
        // cn connects straight to the master server given in PlayerInformation.ServerIPs as
        // 'host|port' with empty entries dropped, e.g. "host|5055" gives port 5055. us connects
        // through the name server to the US cloud region. Both pass RoomVersion as the Photon game
        // version; any other NowServer value makes no attempt.
        if (!PhotonNetwork.connected && !PhotonNetwork.offlineMode)
        {
            Debug.Log("---ConnectToPhoton---");

            switch (PlayerInformation.NowServer)
            {

                case "cn":
                    Debug.Log("连接中国服务器");
                    PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
                    PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";

                    string[] serverInfo = PlayerInformation.ServerIPs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    PhotonNetwork.ConnectToMaster(serverInfo[0], int.Parse(serverInfo[1]), string.Empty, PlayerInformation.RoomVersion);

                    break;
                case "us":
                    Debug.Log("连接美国服务器");
                    PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_US";
                    PhotonNetwork.networkingPeer.NameServerHost = "ns.exitgames.com";
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.us, PlayerInformation.RoomVersion);

                    break;

            }
        }
    }

    private void RetryConnectToPhoton()
    {
        if (PhotonNetwork.connected)
        {
            CancelInvoke("RetryConnectToPhoton");
        }
        else
        {
            ConnectToPhoton();
        }
    }

    /// <summary>
    /// Each disconnect clears the Photon step, so outside a room join the next status check hides
    /// the buttons, and a new connection attempt starts at once.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton-----------------------------------------");
        connectedToPhoton = false;

        ConnectToPhoton();
    }

    /// <summary>
    /// A failed attempt is retried at once, with no delay or retry limit here.
    /// </summary>
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("OnFailedToConnectToPhoton-----------------------------------------");
        ConnectToPhoton();
    }

    private void GetRoomList()
    {
        string roomString = string.Empty;
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.lobby != null)
            {
                Debug.Log("已进入大厅：" + PhotonNetwork.lobby.Name + " ，类型：" + PhotonNetwork.lobby.Type);
                RoomInfo[] roomArray = PhotonNetwork.GetRoomList();
                if (roomArray.Length > 0)
                {
                    for (int i = 0; i < roomArray.Length; i++)
                    {
                        roomString += "房间名：" + roomArray[i].Name + "（人数：" + roomArray[i].PlayerCount + ")\n";
                    }
                }

                if (roomArray.Length > 0)
                {
                    Debug.Log(roomString);
                }
                else
                {
                    Debug.Log("没有房间列表");
                }
            }
            else
            {
                Debug.Log("没有大厅");
            }
        }
    }
}
