/*
 * Drives the main menu's startup sequence: get a player network ID, then the server room version,
 * then a Photon connection, and only after that show the menu buttons and the chat. Each stage is
 * a repeating Invoke that cancels itself when its goal is met and starts the next stage. Network
 * replies come back through callbacks such as GetPlayerNetworkID and GetServerVersion. The stages
 * share the gotPlayerNetworkID, gotServerVersion and connectedToPhoton flags, which
 * UpdateProgressBar and CheckConnectStatus read every second to fill the progress bar and to show
 * or hide the buttons. The scene reloads itself when the server address changes or when the
 * isUS126 flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameNetworkInitialized : Photon.PunBehaviour
{
    /// <summary>
    /// When true, GetServerVersion lets the player in even if no version entry matches
    /// _GameVersion, and it leaves PlayerInformation.RoomVersion unset.
    /// </summary>
    public bool isDevelopmentMode = false;

    /// <summary>
    /// UpdateNotice copies one of these two texts into notice_UILabel every 4 seconds, picked by
    /// the current language, so setting them from elsewhere updates the label.
    /// </summary>
    public string notice_cn = string.Empty;
    public string notice_en = string.Empty;
    /// <summary>
    /// Holds the PlayerInformation.ServerIPs value from Awake; CheckServerIP compares against it to
    /// detect a change.
    /// </summary>
    public string serverIPs = "";

    [SerializeField]
    private GameMainMenu gameMainMenu;
    [SerializeField]
    private FriendsListMenu friendsListMenu;
    [SerializeField]
    private TeammateInfoUI myTeammateInfoUI;

    /// <summary>
    /// The three progress flags: each one set to true adds one step to the progress bar and moves
    /// startup on to the next stage.
    /// </summary>
    private bool gotServerVersion = false;
    private bool gotPlayerNetworkID = false;
    private bool connectedToPhoton = false;
    private bool connectedToChat = false;
    /// <summary>
    /// Set once the buttons have been revealed, so CheckConnectStatus does not queue the reveal
    /// again each second; it is cleared when the connection is lost.
    /// </summary>
    private bool isCloseNetworkProgressBarUIAndOpenButtons = false;
    
    [SerializeField]
    private GameObject fastMatchButton_Single_OnConnected_Swtich;
    [SerializeField]
    private GameObject fastMatchButton_Team_OnConnected_Swtich;
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private GameObject connectToServerMessage;
    [SerializeField]
    private NetworkProgressBarUI networkProgressBarUI;

    [SerializeField]
    private GameObject noticeGO;
    [SerializeField]
    private UILabel notice_UILabel;

    [SerializeField]
    private GameObject idLimitMessage;

    [SerializeField]
    private UILabel gameVersion_UILabel;
    [SerializeField]
    private ChatMenu chatMenu;
    [SerializeField]
    private GameObject connectToChatServerMessage;

    [SerializeField]
    private GameObject chooseServer;

    [HideInInspector]
    public string _GameVersion = "1";

    /// <summary>
    /// Static, so it survives a scene reload; restartScene sets it before reloading, and the next
    /// Awake copies it into PhotonNetwork.offlineMode.
    /// </summary>
    public static bool offlineMode = false;
    public PhotonLogLevel Loglevel = PhotonLogLevel.Informational;

    /// <summary>
    /// Static so that restartScene runs at most once per app session, even though each reload
    /// creates a new instance with isUS126 set again.
    /// </summary>
    static bool isRestartScene = false;
    public bool isUS126 = false;
    void Awake()
    {
        // Picks the Photon app and name server by region; any other NowServer value leaves the
        // current settings as they are.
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

        _GameVersion = GameCommonProperties.AndroidGameVersion;
        if (Localization.language == "English")
        {
            gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;
        }
        else
        {
            gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;
        }

        // Starts with the progress bar empty and the buttons and chat hidden; they appear only
        // after CheckConnectStatus sees all stages done.
        networkProgressBarUI.Initialized(0);

        isCloseNetworkProgressBarUIAndOpenButtons = false;

        chatMenu.gameObject.SetActive(false);

        buttons.SetActive(false);

        noticeGO.SetActive(true);

        PhotonNetwork.logLevel = Loglevel;
        // autoJoinLobby makes Photon join the default lobby on connect, which fires the first
        // OnJoinedLobby; DelayJoinLobby then switches to the typed lobby.
        PhotonNetwork.autoJoinLobby = true;
        PhotonNetwork.automaticallySyncScene = false;
        PhotonNetwork.autoCleanUpPlayerObjects = false;

        PhotonNetwork.QuickResends = 1;
        PhotonNetwork.MaxResendsBeforeDisconnect = 10;

        // Voice is kept from connecting or disconnecting by itself along with the main connection,
        // and any voice session left over from a previous scene is closed.
        PhotonVoiceSettings.Instance.AutoConnect = false;
        PhotonVoiceSettings.Instance.AutoDisconnect = false;
        PhotonVoiceNetwork.Disconnect();

        PhotonNetwork.offlineMode = offlineMode;
        
        {
            InitializedNetwork();

            // These timers start with delays of 1.1 to 3 seconds, so the first ID check, scheduled
            // at zero delay by InitializedNetwork, comes first.
            InvokeRepeating("UpdateProgressBar", 1.1f, 1);
            InvokeRepeating("UpdateNotice", 2, 4);
            // Polls every 2 seconds; it does nothing unless isUS126 is true.
            InvokeRepeating("restartScene", 3, 2);
            InvokeRepeating("CheckServerIP", 3, 2);
        }
    }

    /// <summary>
    /// Only logs the current Photon user ID when authentication values have been set.
    /// </summary>
    private void CheckID()
    {
        if (PhotonNetwork.AuthValues != null)
        {
            Debug.Log(PhotonNetwork.AuthValues.UserId);
        }
    }

    private void UpdateNotice()
    {
        if (Localization.language == "English")
        {
            // Turns the literal two-character sequence backslash-n in the notice text into real
            // line breaks.
            notice_UILabel.text = notice_en.Replace("\\n", "\n");
        }
        else
        {
            notice_UILabel.text = notice_cn.Replace("\\n", "\n"); ;
        }
    }

    /// <summary>
    /// Once per session, when isUS126 is set: stops the connection stages, disconnects, reloads the
    /// scene and forces offline mode for every later instance, because both static fields keep
    /// their values across the reload.
    /// </summary>
    void restartScene()
    {
        if (isUS126 && isRestartScene == false)
        {
            CancelInvoke("CheckPhotonConnect");
            CancelInvoke("CheckPlayerNetworkID");
            CancelInvoke("CheckConnectStatus");
            CancelInvoke("CheckServerVersion");

            PhotonNetwork.Disconnect();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            isRestartScene = true;
            offlineMode= true;

            Debug.Log("restart sence!!!!");
        }
    }

    /// <summary>
    /// Compares PlayerInformation.ServerIPs against the cached copy every 2 seconds; on a change it
    /// reloads the scene. The new instance's Awake caches the new value, so the reload happens once
    /// per change.
    /// </summary>
    void CheckServerIP()
    {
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

    /// <summary>
    /// Runs every second once a version is known. Online, it waits for connectedToPhoton; offline,
    /// for both ID and version. Then it queues the button reveal one second later. If that
    /// condition fails, it hides the buttons and resets the bar, unless a room join is in progress,
    /// so that a join already underway keeps its UI.
    /// </summary>
    private void CheckConnectStatus()
    {
        if (!PhotonNetwork.offlineMode)
        {
            connectedToChat = ChatHandler.Instance.IsConnected();

            if (connectedToPhoton)
            {
                // Both branches re-parent chooseServer under the single fast-match switch; the
                // check avoids setting the parent again each second.
                if (chooseServer.transform.parent != fastMatchButton_Single_OnConnected_Swtich.transform)
                    chooseServer.transform.parent = fastMatchButton_Single_OnConnected_Swtich.transform;

                // The IsInvoking guard stops a second one-second Invoke from being queued while
                // one is already pending.
                if (!gameMainMenu.isJoiningRoom && !isCloseNetworkProgressBarUIAndOpenButtons && !IsInvoking("CloseNetworkProgressBarUIAndOpenButtons"))
                {
                    Invoke("CloseNetworkProgressBarUIAndOpenButtons", 1);
                }
            }
            else
            {
                if (chooseServer.transform.parent != fastMatchButton_Single_OnConnected_Swtich.transform)
                    chooseServer.transform.parent = fastMatchButton_Single_OnConnected_Swtich.transform;

                if (!gameMainMenu.isJoiningRoom)
                {
                    CancelInvoke("CloseNetworkProgressBarUIAndOpenButtons");
                    buttons.SetActive(false);
                    networkProgressBarUI.Initialized(0);
                    isCloseNetworkProgressBarUIAndOpenButtons = false;
                }
            }

            // Chat UI follows the chat connection only while the buttons are visible; otherwise it
            // keeps its last state.
            if (buttons.activeSelf)
            {
                if (connectedToChat)
                {
                    if (!chatMenu.gameObject.activeSelf)
                    {
                        chatMenu.gameObject.SetActive(true);
                    }

                    if (connectToChatServerMessage.activeSelf)
                    {
                        connectToChatServerMessage.SetActive(false);
                    }
                }
                else
                {
                    if (chatMenu.gameObject.activeSelf)
                    {
                        chatMenu.gameObject.SetActive(false);
                    }

                    if (!connectToChatServerMessage.activeSelf)
                    {
                        connectToChatServerMessage.SetActive(true);
                    }
                }
            }
        }
        else
        {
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
    /// Ends the startup sequence on screen. The flag set here is what CheckConnectStatus checks
    /// before scheduling this again.
    /// </summary>
    private void CloseNetworkProgressBarUIAndOpenButtons()
    {
        isCloseNetworkProgressBarUIAndOpenButtons = true;
        buttons.SetActive(true);
        noticeGO.SetActive(true);
        networkProgressBarUI.Close();
    }


    /// <summary>
    /// Fills the bar in equal steps per completed stage. Online there are three stages: with the
    /// version and ID done but Photon not yet connected, the target is 2 × 1/3 ≈ 0.67. Offline
    /// there are two stages, so the ID alone gives 0.5.
    /// </summary>
    private void UpdateProgressBar()
    {
        if (!PhotonNetwork.offlineMode)
        {
            if (networkProgressBarUI.gameObject.activeSelf)
            {
                float maxValuePerConnectStep = 1 / 3f;
                float currentValue = 0;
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
                float maxValuePerConnectStep = 1 / 2f;
                float currentValue = 0;
                currentValue += gotServerVersion ? maxValuePerConnectStep : 0;
                currentValue += gotPlayerNetworkID ? maxValuePerConnectStep : 0;
                networkProgressBarUI.SetTargetSliderValue(currentValue);
            }
        }
    }

    /// <summary>
    /// Starts stage one at once and retries every 7 seconds until CheckPlayerNetworkID or
    /// GetPlayerNetworkID cancels it.
    /// </summary>
    private void InitializedNetwork()
    {
        InvokeRepeating("CheckPlayerNetworkID", 0, 7);
    }

    /// <summary>
    /// With no stored ID and online, it asks GameNetwork for a new one each round, and
    /// GetPlayerNetworkID handles the reply. Otherwise it uses the stored ID, even an empty one
    /// when offline, and moves to the version stage right away.
    /// </summary>
    private void CheckPlayerNetworkID()
    {
        Debug.Log("检测玩家ID");

        //提取缓存文件中的玩家ID
        if (PlayerInformation.GetPlayerNetworkID() == string.Empty && !PhotonNetwork.offlineMode)
        {
            Debug.Log("新用户，获取新ID");

            //联网获取新ID
            StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetNewID(GetPlayerNetworkID));
        }
        else
        {
            Debug.Log("已有玩家ID，跳过");

            gotPlayerNetworkID = true;

            CancelInvoke("CheckPlayerNetworkID");
            // For one specific stored ID, the ID and name are cleared and the scene is reloaded,
            // so the next instance has no stored ID and requests a new one when online.
            if (PhotonNetwork.offlineMode)
            {

            }
            else if (PlayerInformation.GetPlayerNetworkID() == "3268")
            {
                PlayerInformation.SetPlayerNetworkID(string.Empty);
                PlayerInformation.MyName = string.Empty;
                PhotonNetwork.Disconnect();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }

            // The player network ID becomes the Photon user ID. It must be set before
            // CheckPhotonConnect connects, and the version stage started below is what leads to
            // that.
            PhotonNetwork.AuthValues = new AuthenticationValues(PlayerInformation.GetPlayerNetworkID());

            friendsListMenu.SetMyID();
            myTeammateInfoUI.gameObject.SetActive(true);
            myTeammateInfoUI.SetPlayer(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, PlayerInformation.VipLv, false);

            // Cleared before the version stage so that the progress bar does not count a version
            // from an earlier pass.
            gotServerVersion = false;
            InvokeRepeating("CheckServerVersion", 0, 7);
        }
    }

    /// <summary>
    /// Callback for the new-ID request. The gotPlayerNetworkID guard keeps a late second reply from
    /// overwriting the ID, because a retry every 7 seconds can start several requests. The trimmed
    /// reply is stored as both the ID and the player name.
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
            InvokeRepeating("CheckServerVersion", 0, 7);
        }
    }


    /// <summary>
    /// Stage two, repeated every 7 seconds. Online with no stored RoomVersion, it fetches the
    /// version and ID limit through GameNetwork, and GetServerVersion carries on from there. With a
    /// stored RoomVersion, or when offline, it goes straight to the Photon stage and starts the
    /// one-second status poll if it is not running yet.
    /// </summary>
    private void CheckServerVersion()
    {
        Debug.Log("检测版本号");

        // Reset each round so that the bar drops back while a fetch is pending.
        gotServerVersion = false;

        if (!PhotonNetwork.offlineMode)
        {
            //提取缓存文件中的版本号
            if (PlayerInformation.RoomVersion == null || PlayerInformation.RoomVersion == string.Empty)
            {
                Debug.Log("未获取版本号");

                //联网获取版本号
                StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetServerVersionAndLimitID(GetServerVersion));
            }
            else
            {
                Debug.Log("已获取版本号");

                CancelInvoke("CheckServerVersion");

                gotServerVersion = true;
                connectedToPhoton = false;

                noticeGO.SetActive(true);

                InvokeRepeating("CheckPhotonConnect", 0, 7);
                if (!IsInvoking("CheckConnectStatus"))
                {
                    InvokeRepeating("CheckConnectStatus", 1, 1);
                }
            }
        }
        else
        {
            // Offline mode uses a fixed room version instead of asking the server.
            PlayerInformation.RoomVersion = "IOSTest";
            Debug.Log("已获取版本号");
            
            CancelInvoke("CheckServerVersion");
            
            gotServerVersion = true;
            connectedToPhoton = false;
            noticeGO.SetActive(true);
            
            InvokeRepeating("CheckPhotonConnect", 0, 7);
            if (!IsInvoking("CheckConnectStatus"))
            {
                InvokeRepeating("CheckConnectStatus", 1, 1);
            }
        }
    }
    /// <summary>
    /// Parses the version reply in the form "a|limit-ver|room/ver|room". For example,
    /// "x|5000-1|v1/2|v2" with _GameVersion "1" matches the first entry, stores room version "v1",
    /// and lets in IDs up to 5000. A reply without '-' or '|' makes the indexing throw, and a
    /// non-numeric ID or limit makes int.Parse throw.
    /// </summary>
    private void GetServerVersion(string message)
    {
        // Only the first reply that arrives while RoomVersion is empty is used; later replies from
        // overlapping requests are ignored.
        if (PlayerInformation.RoomVersion == null || PlayerInformation.RoomVersion == string.Empty)
        {
            gotServerVersion = true;

            CancelInvoke("CheckServerVersion");
            
            string[] s1 = message.Split('-');
            string[] s2 = s1[0].Split('|');
            string[] s3 = s1[1].Split('/');

            bool canLogin = false;
            for (int i = 0; i < s3.Length; i++)
            {
                string[] s4 = s3[i].Split('|');

                if (s4[0] == _GameVersion)
                {
                    canLogin = true;

                    // In development mode a matching entry still counts but its room version is
                    // not stored, so RoomVersion stays empty for ConnectToPhoton.
                    if (!isDevelopmentMode)
                        PlayerInformation.RoomVersion = s4[1];
                    break;
                }
            }

            Debug.Log(canLogin);
            if (canLogin || isDevelopmentMode)
            {
                // Players whose numeric ID is above the limit get the ID-limit message and stop
                // there: the progress bar closes and the status poll stops, so the buttons never
                // appear.
                if (int.Parse(PlayerInformation.GetPlayerNetworkID()) <= int.Parse(s2[1]))
                {
                    //已获得版本号，开始连接Photon服务器
                    connectedToPhoton = false;

                    noticeGO.SetActive(true);

                    InvokeRepeating("CheckPhotonConnect", 0, 7);
                    if (!IsInvoking("CheckConnectStatus"))
                    {
                        InvokeRepeating("CheckConnectStatus", 1, 1);
                    }
                }
                else
                {
                    //玩家ID超出限制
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
                //玩家版本不对应
                gameMainMenu.warnningMenu.SetActive(true);
                // On a version mismatch the warning menu shows and startup halts the same way as
                // for the ID limit, and nothing retries.
                noticeGO.SetActive(true);
                networkProgressBarUI.Close();
                CancelInvoke("UpdateProgressBar");
                CancelInvoke("CheckConnectStatus");
                return;
            }
        }
    }

    /// <summary>
    /// Stage three, every 7 seconds: connects when not connected. Once connected, or in offline
    /// mode, it marks Photon done, moves to the typed lobby after one second and starts chat two
    /// seconds later, then cancels itself.
    /// </summary>
    private void CheckPhotonConnect()
    {
        Debug.Log("检测Photon服务器连接");

        if (!PhotonNetwork.connected && !PhotonNetwork.offlineMode)
            ConnectToPhoton();
        else
        {
            Debug.Log("已连接到Photon服务器");

            connectedToPhoton = true;
            //已连接到服务器，进入大厅
            Invoke("DelayJoinLobby", 1);
            CancelInvoke("CheckPhotonConnect");

            if (!ChatHandler.Instance.IsConnected())
            {
                Invoke("DelayConnectChat", 2);//延时连接聊天服务器，避免卡顿
                return;
            }
            else
            {
                Debug.Log("已连接到Chat服务器");
            }
        }
    }

    /// <summary>
    /// Photon服务器回调(只有手动登录时才有用)
    /// </summary>
    public override void OnConnectedToPhoton()
    {
        Debug.Log("---OnConnectedToPhoton---");
    }

    /// <summary>
    /// Photon服务器回调(只有手动登录时才有用)
    /// </summary>
    public override void OnConnectedToMaster()
    {
        Debug.Log("---OnConnectedToMaster---");
    }

    /// <summary>
    /// Photon服务器回调
    /// </summary>
    public override void OnJoinedLobby()
    {
        // The first call after connecting does the same work as CheckPhotonConnect's connected
        // branch. Later calls, such as after DelayJoinLobby joins the typed lobby, only show the
        // buttons when the progress bar is already closed.
        Debug.Log("OnJoinedLobby-----------------------------------------");

        if (!connectedToPhoton)
        {
            connectedToPhoton = true;
            //已连接到服务器，进入大厅
            Invoke("DelayJoinLobby", 1);
            CancelInvoke("CheckPhotonConnect");
            Debug.Log("成功连接到Photon服务器");

            Invoke("DelayConnectChat", 2);//延时连接聊天服务器，避免卡顿
            return;
        }

        if (!networkProgressBarUI.gameObject.activeSelf)
        {
            buttons.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the player from the default lobby, joined automatically, into the lobby named "2v2";
    /// that join fires OnJoinedLobby again.
    /// </summary>
    private void DelayJoinLobby()
    {
        TypedLobby lobby = new TypedLobby("2v2", LobbyType.Default);
        PhotonNetwork.JoinLobby(lobby);
    }

    /// <summary>
    /// Re-checks the chat connection because it may have connected during the two-second delay.
    /// </summary>
    private void DelayConnectChat()
    {
        if (!ChatHandler.Instance.IsConnected())
        {
            ChatHandler.Instance.Connect();
        }
    }

    /// <summary>
    /// Photon服务器回调
    /// </summary>
    public override void OnLeftLobby()
    {
        Debug.Log("OnLeftLobby-----------------------------------------");
    }


    /// <summary>
    /// Does nothing if already connected or offline, so it is harmless to call from the retry
    /// timers and disconnect callbacks.
    /// </summary>
    private void ConnectToPhoton()
    {
        if(!PhotonNetwork.connected && !PhotonNetwork.offlineMode)
        {
            Debug.Log("---ConnectToPhoton---");
            switch (PlayerInformation.NowServer)
            {
                case "cn":
                    Debug.Log("连接中国服务器");
                    PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
                    PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";
                    // ServerIPs must read "host|port", for example "host|5055", which gives
                    // ConnectToMaster(host, 5055). Empty parts are dropped, and fewer than two
                    // parts makes the indexing throw. RoomVersion is passed as the Photon game
                    // version.
                    string[] serverInfo = PlayerInformation.ServerIPs.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                    PhotonNetwork.ConnectToMaster(serverInfo[0], int.Parse(serverInfo[1]), string.Empty, PlayerInformation.RoomVersion);
                    break;
                case "us":
                    Debug.Log("连接美国服务器");
                    PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_US";
                    PhotonNetwork.networkingPeer.NameServerHost = "ns.exitgames.com";
                    // The US region connects through the cloud name server and also uses
                    // RoomVersion as the game version.
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.us, PlayerInformation.RoomVersion);
                    break;
            }
        }
    }

    /// <summary>
    /// Calls ConnectToPhoton on each tick until a connection exists, then cancels its own repeating
    /// Invoke.
    /// </summary>
    private void RetryConnectToPhoton()
    {
        if(PhotonNetwork.connected)
        {
            CancelInvoke("RetryConnectToPhoton");
        }
        else
        {
            ConnectToPhoton();
        }
    }

    /// <summary>
    /// Photon服务器回调
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton-----------------------------------------");
        // Clearing this drops the progress bar back a step and makes CheckConnectStatus hide the
        // buttons, unless a room join is in progress. A reconnect is started at once.
        connectedToPhoton = false;

        ConnectToPhoton();
    }

    /// <summary>
    /// Photon服务器回调
    /// </summary>
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        // A failed attempt retries immediately, with no delay between attempts.
        Debug.Log("OnFailedToConnectToPhoton-----------------------------------------");
        
        ConnectToPhoton();
    }

    /// <summary>
    /// Logs the current lobby and each room's name and player count on its own line; it logs
    /// nothing when not connected.
    /// </summary>
    private void GetRoomList()
    {
        string roomName = string.Empty;
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.lobby != null)
            {
                Debug.Log("已进入大厅：" + PhotonNetwork.lobby.Name + " ，类型：" + PhotonNetwork.lobby.Type);

                RoomInfo[] rooms = PhotonNetwork.GetRoomList();
                if (rooms.Length > 0)
                {
                    for (int i = 0; i < rooms.Length; i++)
                    {
                        roomName += "房间名：" + rooms[i].Name + "（人数：" + rooms[i].PlayerCount + ")\n";
                    }
                }

                if (rooms.Length > 0)
                    Debug.Log(roomName);
                else
                    Debug.Log("没有房间列表");
            }
            else
            {
                Debug.Log("没有大厅");
            }
        }
    }
}
