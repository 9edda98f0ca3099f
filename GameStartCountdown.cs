/*
 * Holds players in the pre-game room until enough have joined, then runs a shared countdown and
 * loads the match scene on every client. On the master client, CheckPlayerCount runs once a second
 * and starts or stops the countdown. StartCountDown and StopCountDown are relayed to other clients
 * as buffered RPCs, so late joiners replay them. Countdown derives the remaining seconds from
 * GameSyncTimer.totalPassTime and the shared start time rather than from local ticks. When the
 * master reaches zero it picks a scene by game mode and sends a buffered load RPC to all clients.
 * In non-custom rooms, a timer forces the start after 300 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameStartCountdown : Photon.PunBehaviour
{
    [SerializeField]
    private UILabel time_UILabel;

    /// <summary>
    /// Length of the countdown in seconds. ForceStart lowers it to 1 and the 10-second path lowers
    /// it to 10.
    /// </summary>
    public int countDownMaxTime = 60;

    /// <summary>
    /// Seconds left, recomputed by Countdown. It is also read in CheckPlayerCount to decide whether
    /// the 10-second shortcut still shortens anything.
    /// </summary>
    public int time = 60;

    private bool isStartCountDown = false;

    private bool isForceStart = false;

    private bool loadingScene = false;

    private bool roomIsOpen = true;

    [SerializeField]
    private GameObject loadingGO;

    [SerializeField]
    private NetworkProgressBarUI networkProgressBarUI;

    private GameSyncTimer gameSyncTimer;

    private bool isFixedNetworkTime = false;

    private float whenStartCountDownTime;

    /// <summary>
    /// In custom rooms CheckPlayerCount is never scheduled here, so nothing counts down until
    /// ForceStart is called.
    /// </summary>
    private bool isCustomRoom;

    void Awake()
    {
        this.gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
    }

    void Start()
    {
        if (PhotonNetwork.room.CustomProperties.ContainsKey("IsCustomRoom") && (bool)PhotonNetwork.room.CustomProperties["IsCustomRoom"] == true)
        {
            isCustomRoom = true;
        }
        else
        {
            isCustomRoom = false;
            // Forces the start at 300 s. The broadcasts at 180 s and 240 s announce the 120 and 60
            // seconds that remain.
            Invoke("ForceStart", 300);
            Invoke("ForceStartMessage120", 180);
            Invoke("ForceStartMessage60", 240);
        }



        if (!isCustomRoom)
        {
            if (Localization.language == "English")
            {
                time_UILabel.text = "Players not enough(at least " + GameCommonProperties.StartGamePlayerCount + " players)";
            }
            else
            {
                time_UILabel.text = "等待其他战友加入演习（需" + GameCommonProperties.StartGamePlayerCount + "人)";
            }
            InvokeRepeating("CheckPlayerCount", 1.0f, 1.0f);
        }
        else
        {
            if (Localization.language == "English")
            {
                time_UILabel.text = "Waiting room owner to start";
            }
            else
            {
                time_UILabel.text = "等待房主开始游戏";
            }
        }		
	}

    private void ForceStartMessage120()
    {
        GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>().AddNewBroadcastMessage("120" + Localization.Get("seconds force start game"));
    }

    private void ForceStartMessage60()
    {
        GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>().AddNewBroadcastMessage("60" + Localization.Get("seconds force start game"));
    }

    public void ForceStart()
    {
        // Only the master client runs the start logic, so the request is always routed to it.
        photonView.RPC("ForceStart_MasterClient", PhotonTargets.MasterClient);
    }

    [PunRPC]
    void ForceStart_MasterClient()
    {        
        this.isForceStart = true;
        // Dropping the length to 1 also shortens a countdown already running. Example: with 5 s
        // already elapsed, 1-5 = -4, which is clamped to 0 and triggers the load.
        this.countDownMaxTime = 1;
        this.time = 1;
        if (!IsInvoking("CheckPlayerCount"))
            InvokeRepeating("CheckPlayerCount", 1.0f, 1.0f);        
    }

    private void ForceStart_10s_MasterClient()
    {
        this.isForceStart = true;
        this.countDownMaxTime = 10;
        this.time = 10;
        if (!IsInvoking("CheckPlayerCount"))
            InvokeRepeating("CheckPlayerCount", 1.0f, 1.0f);
    }

    private void CheckPlayerCount()
    {
        // Non-master clients and a master whose network time is not yet fixed skip the check,
        // because totalPassTime would not be valid yet.
        if (PhotonNetwork.isMasterClient&&gameSyncTimer.isFixNetworkTime)
        {
            // A forced start bypasses the player-count requirement.
            if (!isForceStart && PhotonNetwork.room.PlayerCount < GameCommonProperties.StartGamePlayerCount)
            {
                if (Localization.language == "English")
                {
                    time_UILabel.text = "Players not enough(at least " + GameCommonProperties.StartGamePlayerCount + " players)";
                }
                else
                {
                    time_UILabel.text = "等待其他战友加入演习（需" + GameCommonProperties.StartGamePlayerCount + "人)";
                }

                // If players leave after the room was hidden at 10 seconds, the room is made
                // visible again so it can refill.
                if (roomIsOpen == false)
                {
                    roomIsOpen = true;
                    PhotonNetwork.room.IsVisible = true;
                }
                StopCountDown();
            }
            else
            {
                // StartCountDown ignores repeat calls, so calling it every second keeps the first
                // start time.
                StartCountDown((float)(double)gameSyncTimer.totalPassTime);
            }

            // When the required player count is at least the room's capacity, a countdown above 10
            // seconds is shortened to 10.
            if (!isForceStart && GameCommonProperties.StartGamePlayerCount >= GameCommonProperties.MaxPlayersPerRoom && this.time > 10)
            {
                ForceStart_10s_MasterClient();
            }
        }
    }

    [PunRPC]
    void StartCountDown(float _whenStartCountDownTime)
    {
        if (!isStartCountDown)
        {
            isStartCountDown = true;
            whenStartCountDownTime = _whenStartCountDownTime;
            InvokeRepeating("Countdown", 1.0f, 1.0f);
            if (PhotonNetwork.isMasterClient)
            {
                // OthersBuffered stores the call on the server, so clients that join later receive
                // the same start time.
                photonView.RPC("StartCountDown", PhotonTargets.OthersBuffered, whenStartCountDownTime);
            }
        }
    }

    [PunRPC]
    void StopCountDown()
    {
        if (isStartCountDown)
        {
            isStartCountDown = false;
            CancelInvoke("Countdown");
            if (Localization.language == "English")
            {
                time_UILabel.text = "Players not enough(at least " + GameCommonProperties.StartGamePlayerCount + " players)";
            }
            else
            {
                time_UILabel.text = "等待其他战友加入演习（需" + GameCommonProperties.StartGamePlayerCount + "人)";
            }

            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("StopCountDown", PhotonTargets.OthersBuffered);
            }
        }
    }

    private void Countdown()
    {
        // Example: max 60, start recorded at 100.0 and shared time now 112.7 give floor(12.7) =
        // 12, so 48 seconds remain on every client using the same timer.
        time = countDownMaxTime - Mathf.FloorToInt((float)(double)gameSyncTimer.totalPassTime - whenStartCountDownTime);
        time = time < 0 ? 0 : time;

        if (Localization.language == "English")
        {
            time_UILabel.text = time.ToString() + " seconds to start";
        }
        else
        {
            time_UILabel.text = time.ToString() + "秒后演习正式开始";
        }

        // Only the master changes room visibility. In the last 10 seconds the room is hidden from
        // matchmaking.
        if (roomIsOpen && time <= 10)
        {
            if (PhotonNetwork.isMasterClient)
            {
                roomIsOpen = false;
                PhotonNetwork.room.IsVisible = false;
            }
        }

        
        // loadingScene keeps later ticks that also read 0 from sending the load a second time.
        if (time == 0 && PhotonNetwork.isMasterClient && !loadingScene)
        {
            ExitGames.Client.Photon.Hashtable myCustomProperties = new ExitGames.Client.Photon.Hashtable();
            // The start time is published as a room property before the load RPC goes out.
            myCustomProperties.Add("BigWorldStartTime", PhotonNetwork.time);
            PhotonNetwork.room.SetCustomProperties(myCustomProperties);

            loadingScene = true;


            if(GameManager.gameMode == GameMode.BattleRoyaleMode)
            { 
                // In battle royale mode, Random.Range(0, 2) picks one of the two big-world scenes
                // with equal chance.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {

                    // The room's player count at start is passed on and stored in
                    // PlayerInformation.StartGamePlayersCount, which GameSyncTimer reads to set
                    // extraPassTime.
                    photonView.RPC("LoadBigWorld2", PhotonTargets.AllBuffered, PhotonNetwork.room.PlayerCount);
                }
                else
                {
                    photonView.RPC("LoadBigWorld1", PhotonTargets.AllBuffered, PhotonNetwork.room.PlayerCount);
                }
            }
            else if(GameManager.gameMode == GameMode.CaptureMode)
            {
                photonView.RPC("LoadCaptureMode", PhotonTargets.AllBuffered);
            }
            else if(GameManager.gameMode == GameMode.BattlefieldMode)
            { 
                photonView.RPC("LoadBattlefieldMode", PhotonTargets.AllBuffered);
            }
        }
    }

    [PunRPC]
    void LoadBigWorld1(int startGamePlayersCount)
    {
        PlayerInformation.StartGamePlayersCount = startGamePlayersCount;
        this.loadingGO.SetActive(true);
        this.networkProgressBarUI.Initialized(0.0f);
        this.networkProgressBarUI.SetTargetSliderValue(0.2f);
        // The loading screen and progress bar are shown first. The level loads after 1 s here and
        // after 2 s in the other load paths.
        Invoke("DelayLoad1", 1.0f);
    }

    void DelayLoad1()
    {
        PhotonNetwork.LoadLevel("BigWorld1");
    }

    [PunRPC]
    void LoadBigWorld2(int startGamePlayersCount)
    {
        PlayerInformation.StartGamePlayersCount = startGamePlayersCount;
        this.loadingGO.SetActive(true);
        this.networkProgressBarUI.Initialized(0.0f);
        this.networkProgressBarUI.SetTargetSliderValue(0.2f);
        Invoke("DelayLoad2", 2.0f);
    }

    void DelayLoad2()
    {
        PhotonNetwork.LoadLevel("BigWorld2");
    }

    [PunRPC]
    void LoadCaptureMode()
    {
        this.loadingGO.SetActive(true);
        this.networkProgressBarUI.Initialized(0.0f);
        this.networkProgressBarUI.SetTargetSliderValue(0.2f);
        Invoke("DelayLoadCaptureMode", 2.0f);
    }

    void DelayLoadCaptureMode()
    {
        PhotonNetwork.LoadLevel("CaptureMode");
    }

    [PunRPC]
    void LoadBattlefieldMode()
    {
        this.loadingGO.SetActive(true);
        this.networkProgressBarUI.Initialized(0.0f);
        this.networkProgressBarUI.SetTargetSliderValue(0.2f);
        Invoke("DelayLoadBattlefieldMode", 2.0f);
    }

    void DelayLoadBattlefieldMode()
    {
        PhotonNetwork.LoadLevel("BattlefieldMode");
    }
}
