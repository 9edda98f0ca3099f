/*
 * Keeps the blue and red kill totals for the battlefield mode in ObscuredPrefs under two fixed
 * keys, shows them through ForceKillsUIs and decides the winner, with the master client acting as
 * the authority. Non-master clients poll the master with Sync_Request until a Sync_Reply hands
 * them both totals and the kill target; later totals arrive through the debounced DelaySync
 * broadcast. BlueForceKill and RedForceKill bump a total locally, refresh the bars, and on the
 * master check the target and send the buffered Win RPC. Timers started in Initialized keep
 * raising the target from the room's player count and, on the master, end the match early when a
 * side has no humans left.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ForceKillsSystem : Photon.PunBehaviour
{
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private PlayerBattleDataSystem playerBattleDataSystem;
    [SerializeField]
    private ForceKillsUIs forceKillsUIs;

    /// <summary>
    /// Kill total that wins the match; CalculateMaxKills only ever raises it, and on non-master
    /// clients Sync_Reply overwrites it with the master's value.
    /// </summary>
    [SerializeField]
    private ObscuredInt maxKills;

    [SerializeField]
    private ArmyGroupManager armyGroupManager;


    /// <summary>
    /// Gates SyncToClient, so totals are not applied before the UI and maxKills are set up.
    /// </summary>
    private bool isInitialized;

    public ForceKillsSystem()
    {
    }

    /// <summary>
    /// Must be called once to start the timers; calling it again would stack further
    /// InvokeRepeating timers.
    /// </summary>
    public void Initialized()
    {
        if (PhotonNetwork.isMasterClient)
        {
            this.isInitialized = true;

            this.forceKillsUIs.Initialized(PlayerInformation.MyArmyGroupID);
        }
        else
        {
            // First request after 1 s, then every 2 s until a reply or a master switch cancels it.
            this.InvokeRepeating("Sync", 1, 2);
        }

        this.InvokeRepeating("CalculateMaxKills", 1, 1);
        // Starts after 10 s and repeats every 10 s; it cancels itself once it ends the match.
        this.InvokeRepeating("CheckOtherForceHaveNotPeople", 10, 10);
    }

    private void Sync()
    {
        // If this client has become master while still waiting, it stops polling and initializes
        // from its own stored totals.
        if (!PhotonNetwork.isMasterClient)
        {
            photonView.RPC("Sync_Request", PhotonTargets.MasterClient);
            
        }
        else
        {
            this.isInitialized = true;
            this.CancelInvoke("Sync");
            this.forceKillsUIs.Initialized(PlayerInformation.MyArmyGroupID);
        }
    }

    [PunRPC]
    private void Sync_Request(PhotonMessageInfo info)
    {
        // Only the master answers, and only to the asking client, with blue total, red total and
        // maxKills in that order.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("Sync_Reply", info.sender,
                ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0), (int)this.maxKills);
        }
    }
    [PunRPC]
    private void Sync_Reply(int _blueForceKills, int _redForceKills, int _maxKills)
    {
        this.isInitialized = true;
        this.CancelInvoke("Sync");
        this.maxKills = _maxKills;
        // The UI must be initialized before the Set calls below, because ForceKillsUIs ignores
        // them until then.
        this.forceKillsUIs.Initialized(PlayerInformation.MyArmyGroupID);
        ObscuredPrefs.SetInt("BattlefieldMode_BlueForceKills", _blueForceKills);
        ObscuredPrefs.SetInt("BattlefieldMode_RedForceKills", _redForceKills);
        // Maps the two totals to friendly and enemy bars; an army group other than Blue or Red
        // leaves both bars untouched.
        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
            this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
            this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
        }
    }

    public void BlueForceKill()
    {
        // Once the game state is End, further kills change nothing.
        if (GameManager.gameState != GameState.End)
        {
            ObscuredPrefs.SetInt("BattlefieldMode_BlueForceKills", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0) + 1);
            if (PlayerInformation.MyArmyGroupID == "Blue")
            {
                this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
            }
            else
            {
                this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
            }
            if (PhotonNetwork.isMasterClient)
            {
                // Debounces the broadcast: kills landing 0.3 s and 0.7 s apart reset the timer, so
                // one SyncToClient goes out 1 s after the last of them.
                this.CancelInvoke("DelaySync");
                this.Invoke("DelaySync", 1);

                // With maxKills 12, the 12th blue kill ends the match on the master.
                if (ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0) >= (int)this.maxKills)
                {
                    playerBattleDataSystem.GameOver_MasterClient();
                    Win("Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                    // OthersBuffered keeps the RPC in the room so players who join afterwards also
                    // receive the result.
                    photonView.RPC("Win", PhotonTargets.OthersBuffered,
                        "Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
                }
            }
            // Closes the room to new joiners near the end: with maxKills 12 the limit is 9.6, so
            // the 10th kill sets CanJoin to false. This runs on whichever client records the kill,
            // not only the master.
            if (ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0) >= (int)this.maxKills * 0.8f && (bool)PhotonNetwork.room.CustomProperties["CanJoin"])
            {
                ExitGames.Client.Photon.Hashtable updateRoomTable = new ExitGames.Client.Photon.Hashtable();
                updateRoomTable.Add("CanJoin", false);
                PhotonNetwork.room.SetCustomProperties(updateRoomTable);
            }
        }
    }
    /// <summary>
    /// Mirrors BlueForceKill with the red key and red winner.
    /// </summary>
    public void RedForceKill()
    {
        if (GameManager.gameState != GameState.End)
        {
            ObscuredPrefs.SetInt("BattlefieldMode_RedForceKills", ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0)+ 1);
            if (PlayerInformation.MyArmyGroupID == "Red")
            {
                this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
            }
            else
            {
                this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
            }
            if (PhotonNetwork.isMasterClient)
            {
                this.CancelInvoke("DelaySync");
                this.Invoke("DelaySync", 1);

                if (ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0) >= (int)this.maxKills)
                {
                    playerBattleDataSystem.GameOver_MasterClient();
                    Win("Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                    photonView.RPC("Win", PhotonTargets.OthersBuffered,
                        "Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
                }
            }
            if (ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0) >= (int)this.maxKills * 0.8f && (bool)PhotonNetwork.room.CustomProperties["CanJoin"])
            {
                ExitGames.Client.Photon.Hashtable updateRoomTable = new ExitGames.Client.Photon.Hashtable();
                updateRoomTable.Add("CanJoin", false);
                PhotonNetwork.room.SetCustomProperties(updateRoomTable);
            }
        }
    }

    /// <summary>
    /// Sends the master's current totals, read when the delayed call fires, to every other client.
    /// </summary>
    private void DelaySync()
    {
        photonView.RPC("SyncToClient", PhotonTargets.Others,
            ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
    }
    [PunRPC]
    private void SyncToClient(int _blueForceKills, int _redForceKills)
    {
        // Updates that arrive before Sync_Reply are dropped; the reply itself carries the full
        // state.
        if (!this.isInitialized)
        {
            return;
        }

        ObscuredPrefs.SetInt("BattlefieldMode_BlueForceKills", _blueForceKills);
        ObscuredPrefs.SetInt("BattlefieldMode_RedForceKills", _redForceKills);

        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
            this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            this.forceKillsUIs.SetFriendlyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
            this.forceKillsUIs.SetEnemyForceKills((int)this.maxKills, ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0));
        }
    }

    [PunRPC]
    private void Win(string armyGroupID, int blueForceKills, int redForceKills)
    {
        // Every client, the master included, closes and hides the room when the result arrives.
        PhotonNetwork.room.IsOpen = false;
        PhotonNetwork.room.IsVisible = false;
        // The winner string is compared with the local group, so each client reports its own win
        // or loss.
        if (armyGroupID == PlayerInformation.MyArmyGroupID)
        {
            gameManager.BattlefieldMode_GameOver(blueForceKills, redForceKills, true);
        }
        else
        {
            gameManager.BattlefieldMode_GameOver(blueForceKills, redForceKills, false);
        }
    }

    /// <summary>
    /// Picks a target from the player count in steps of four players and six kills, and only raises
    /// it: 10 players give 18, and if the count later drops to 6 it stays 18. Counts above 32 leave
    /// the value unchanged.
    /// </summary>
    private void CalculateMaxKills()
    {
        if (PhotonNetwork.room != null)
        {
            if (PhotonNetwork.room.PlayerCount <= 8)
            {
                if ((int)maxKills < 12)
                {
                    this.maxKills = 12;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 12)
            {
                if ((int)maxKills < 18)
                {
                    this.maxKills = 18;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 16)
            {
                if ((int)maxKills < 24)
                {
                    this.maxKills = 24;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 20)
            {
                if ((int)maxKills < 30)
                {
                    this.maxKills = 30;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 24)
            {
                if ((int)maxKills < 36)
                {
                    this.maxKills = 36;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 28)
            {
                if ((int)maxKills < 42)
                {
                    this.maxKills = 42;
                }
            }
            else if (PhotonNetwork.room.PlayerCount <= 32)
            {
                if ((int)maxKills < 48)
                {
                    this.maxKills = 48;
                }
            }
        }
    }

    private void CheckOtherForceHaveNotPeople()
    {
        if (PhotonNetwork.isMasterClient)
        {
            // Acts only once the room no longer accepts players, through IsOpen, IsVisible or
            // CanJoin.
            if (!PhotonNetwork.room.IsOpen || !PhotonNetwork.room.IsVisible || !(bool)PhotonNetwork.room.CustomProperties["CanJoin"])
            {
                // A side with zero humans ends the match.
                if (armyGroupManager.aramyGroupHumanList_Blue.Count == 0 || armyGroupManager.aramyGroupHumanList_Red.Count == 0)
                {
                    // Cancels itself first so the result is decided only once.
                    CancelInvoke("CheckOtherForceHaveNotPeople");

                    playerBattleDataSystem.GameOver_MasterClient();

                    if (ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0) > ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0))
                    {
                        Win("Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                        photonView.RPC("Win", PhotonTargets.OthersBuffered,
                            "Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                    }
                    else if (ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0) < ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0))
                    {
                        Win("Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                        photonView.RPC("Win", PhotonTargets.OthersBuffered,
                            "Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                    }
                    else if (PlayerInformation.MyArmyGroupID == "Blue")
                    {
                        Win("Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                        photonView.RPC("Win", PhotonTargets.OthersBuffered,
                            "Blue", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                    }
                    else if (PlayerInformation.MyArmyGroupID == "Red")
                    {
                        Win("Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));

                        photonView.RPC("Win", PhotonTargets.OthersBuffered,
                            "Red", ObscuredPrefs.GetInt("BattlefieldMode_BlueForceKills", 0), ObscuredPrefs.GetInt("BattlefieldMode_RedForceKills", 0));
                    }
                }
            }
        }
    }

}
