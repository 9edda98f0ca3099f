/*
 * Keeps a match clock, totalPassTime, that all clients share, anchored to the master client's
 * Photon network time. The master fixes a start time once and sends it as a buffered RPC, and each
 * client measures elapsed time from that start. Between periodic network recalculations, Update
 * adds frame time to the clock. The elapsed values use anti-cheat obscured doubles, and detected
 * tampering is reported to GameManager once. The timer also sets a player-count-based time offset
 * and a late forced-win check.
 */
using UnityEngine;

public class GameSyncTimer : Photon.PunBehaviour
{
    [SerializeField]
    private GameManager gameManager;

    public bool isFixNetworkTime = false;

    private bool isInitialized = false;

    private double lastNetworkTime;

    /// <summary>
    /// The network-derived elapsed time. Each recalculation copies it into totalPassTime, which
    /// replaces the frame-time drift Update has added.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble realTotalPassTime;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalPassTime;

    public float localTime;

    private bool isCheat = false;

    private double startTime;

    /// <summary>
    /// An offset in seconds chosen from the starting player count. Smaller matches get larger
    /// values.
    /// </summary>
    public float extraPassTime;

    void Start()
    {
        // Server timestamps are fetched at 1, 2 and 3 s before the clock is marked usable at 4 s,
        // then refreshed every 30 s.
        Invoke("FetchServerTimestamp", 1.0f);
        Invoke("FetchServerTimestamp", 2.0f);
        Invoke("FetchServerTimestamp", 3.0f);
        Invoke("FixedNetworkTime", 4.0f);
        InvokeRepeating("FetchServerTimestamp", 30.0f, 30.0f);
        Invoke("StartDetection", 1.0f);

        //职业模式強制胜利
        if (GameManager.gameMode != GameMode.CaptureMode && GameManager.gameMode != GameMode.BattlefieldMode)
        {
            // Outside Capture and Battlefield modes, ForceWin is checked every second from 1000 s
            // on.
            InvokeRepeating("ForceWin", 1000.0f, 1.0f);            
        }

        //调整大地图所有资源的时间，做到大部分时间等效与人多情况下的资源
        if (GameManager.gameMode == GameMode.BattleRoyaleMode)
        {
            // Example: 15 starting players fail the 40 and 20 thresholds and meet the 10
            // threshold, giving 348.
            if (PlayerInformation.StartGamePlayersCount >= 40)
            {
                extraPassTime = 0;
            }
            else if (PlayerInformation.StartGamePlayersCount >= 20)
            {
                extraPassTime = 229;
            }
            else if (PlayerInformation.StartGamePlayersCount >= 10)
            {
                extraPassTime = 348;
            }
            else
            { 
                extraPassTime = 462;
            }
        }
        else
        { 
            extraPassTime = 0;
        }


            //同步时间，为了战地模式快速到对时间进入战斗
            if (GameManager.gameMode == GameMode.BattlefieldMode)
        {
            // In Battlefield mode, non-master clients also ask the master for the start time every
            // 2 s instead of waiting only for the buffered RPC.
            if (!PhotonNetwork.isMasterClient)
            {
                InvokeRepeating("Sync", 0f, 2f);
            }
            else
            {
                CancelInvoke("Sync");
            }
        }


    }

    private void Sync()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // If this client has since become master, the request loop stops and it runs the
            // master initialization instead.
            photonView.RPC("Sync_Request", PhotonTargets.MasterClient);
        }
        else
        { 
            CancelInvoke("Sync");
            SyncNetworkTime();
        }
    }


    [PunRPC]
    void Sync_Request(PhotonMessageInfo info)
    {
        // The master replies only to the requesting player, and only once it has a start time to
        // send.
        if (PhotonNetwork.isMasterClient && isInitialized)
        {
            photonView.RPC("RPCSyncNetworkTime", info.sender, startTime);
        }
    }

    private void StartDetection()
    {
        CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
    }

    void OnCheaterDetected()
    {
        if (!isCheat)
        {
            isCheat = true;
            // isCheat limits the report to one call however often the detector fires.
            GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Cheat(12);
        }
    }

    void FetchServerTimestamp()
    {
        PhotonNetwork.FetchServerTimestamp();
    }

    void FixedNetworkTime()
    {
        this.isFixNetworkTime = true;
        InvokeRepeating("SyncNetworkTime", 0.0f, 1.0f);
    }

    void SyncNetworkTime()
    {
        // Only the first call on the master does anything. It sets elapsed time to 0 and anchors
        // both the start time and the last reading to the current network time.
        if (!isInitialized && PhotonNetwork.isMasterClient)
        {
            isInitialized = true;
            lastNetworkTime = PhotonNetwork.time;
            realTotalPassTime = 0;
            startTime = PhotonNetwork.time;
            InvokeRepeating("CalculateRealTotalPassTime", 3.0f, 3.0f);
            // OthersBuffered lets players who join later still receive the master's start time.
            photonView.RPC("RPCSyncNetworkTime", PhotonTargets.OthersBuffered, PhotonNetwork.time);
        }
    }

    [PunRPC]
    void RPCSyncNetworkTime(double _masterClientStartNetworkTime)
    {        
        // Any reply ends the Battlefield request loop. A client that is already initialized
        // ignores later replies.
        CancelInvoke("Sync");
        if (!isInitialized)
        {
            lastNetworkTime = _masterClientStartNetworkTime;
            startTime = _masterClientStartNetworkTime;
            if (this.isFixNetworkTime)
            {
                CancelInvoke("DelaySyncNetworkTime_Client");
                isInitialized = true;
                //防止服务器时间卡顿导致客户端和主客户端时间計算不一致
                if (PhotonNetwork.time - lastNetworkTime < 0)
                {
                    double delta = PhotonNetwork.time - lastNetworkTime;
                    // A small backward step of up to 1.5 s moves lastNetworkTime back to the
                    // current time, so elapsed time becomes 0 (e.g. last 100.0 and now 99.2 give
                    // 0). A larger backward step is treated as the clock starting over from
                    // 4294967.5.
                    if (delta > (-1.5f))
                    {
                        lastNetworkTime = lastNetworkTime + delta;
                        realTotalPassTime = PhotonNetwork.time - lastNetworkTime;
                    }
                    else
                    {
                        // If the clock is not yet fixed, the client keeps the start time and
                        // checks again every second until it is fixed.
                        realTotalPassTime = 4294967.5 - lastNetworkTime + PhotonNetwork.time;
                    }
                                         
                }
                else
                {
                    realTotalPassTime = PhotonNetwork.time - lastNetworkTime;
                }
                lastNetworkTime = PhotonNetwork.time;

                totalPassTime = realTotalPassTime;

                InvokeRepeating("CalculateRealTotalPassTime", 5.0f, 5.0f);
            }
            else
            {
                CancelInvoke("DelaySyncNetworkTime_Client");
                Invoke("DelaySyncNetworkTime_Client", 1.0f);
            }
        }
    }

    void DelaySyncNetworkTime_Client()
    {
        if (!isInitialized)
        {            
            if (this.isFixNetworkTime)
            {
                isInitialized = true;
                //防止服务器时间卡顿导致客户端和主客户端时间計算不一致
                if (PhotonNetwork.time - lastNetworkTime < 0)
                {
                    double delta = PhotonNetwork.time - lastNetworkTime;
                    if (delta > (-1.5f))
                    {
                        lastNetworkTime = lastNetworkTime + delta;
                        realTotalPassTime = PhotonNetwork.time - lastNetworkTime;
                    }
                    else
                    {
                        realTotalPassTime = 4294967.5 - lastNetworkTime + PhotonNetwork.time;
                    }
                }
                else
                {
                    realTotalPassTime = PhotonNetwork.time - lastNetworkTime;
                }
                lastNetworkTime = PhotonNetwork.time;

                totalPassTime = realTotalPassTime;                

                InvokeRepeating("CalculateRealTotalPassTime", 5.0f, 5.0f);
            }
            else
            {
                Invoke("DelaySyncNetworkTime_Client", 1.0f);
            }
        }
    }

    void CalculateRealTotalPassTime()
    {
        // The same rule applies every period: a negative difference adds the span up to 4294967.5
        // plus the current time, and otherwise the plain difference is added.
        if (PhotonNetwork.time - lastNetworkTime < 0)
        {
            realTotalPassTime += (4294967.5 - lastNetworkTime + PhotonNetwork.time);
        }
        else
        {
            realTotalPassTime += PhotonNetwork.time - lastNetworkTime;
        }        
        lastNetworkTime = PhotonNetwork.time;

        totalPassTime = realTotalPassTime;
    }    

    void Update()
    {
        if (isInitialized)
        {            
            // Frame time advances the clock only after initialization. localTime runs from Start
            // no matter what.
            totalPassTime += UnityEngine.Time.deltaTime;
        }
        localTime += UnityEngine.Time.deltaTime;
    }

    //职业模式回合制检测系统
    private void ForceWin()
    {        
        // Both conditions must hold: at least 1000 s of local time and at least 1260 s on the
        // shared clock. A win is called only if more than one team remains.
        if(this.localTime>=1000*1 && this.totalPassTime >= 420*3)
        {
            if (gameManager.HasDifferentTeam())
            {
                gameManager.Win();
            }
        }
    }
}
