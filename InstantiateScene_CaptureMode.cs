/*
 * Loads a two-sided ground match. Awake sets the game mode and sound, seeds ambient light from the
 * room name, spawns the local player and resolves their side. Solo players and team leaders get a
 * side from ArmyGroupManager; other members poll until their leader shows up in a side list.
 * InitializeMap joins the side's chat channel, moves the player to that side's start point and
 * requests the matching map tile. SetGameCamera is the callback for that request; it finishes
 * loading and closes the loading screen one second later.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;

public class InstantiateScene_CaptureMode : PunBehaviour
{
    [SerializeField]
    PlayerCreater playerCreater;
    [SerializeField]
    MapsManager mapsManager;
    [SerializeField]
    GameManager gameManager;
    [SerializeField]
    GameCamera gameCamera;
    [SerializeField]
    AmbientSystem ambientSystem;
    [SerializeField]
    Transform blueStartPoint;
    [SerializeField]
    Transform redStartPoint;
    [SerializeField]
    ArmyGroupManager armyGroupManager;

    public CreateManager createManager;
    public NetworkProgressBarUI networkProgressBarUI;
    /// <summary>
    /// 播放地图加载中的FPS视窗
    /// </summary>
    public GameObject loading;

    private void Start()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameManager.gameState = GameState.Playing;
        switch ((string)PhotonNetwork.room.CustomProperties["GameMode"])
        {
            case "BattleRoyaleMode":
                GameManager.gameMode = GameMode.BattleRoyaleMode;
                Debug.Log("大逃杀模式");
                break;
            case "CaptureMode":
                GameManager.gameMode = GameMode.CaptureMode;
                Debug.Log("战场模式");
                break;
            case "Tutorial":
                GameManager.gameMode = GameMode.Tutorial;
                Debug.Log("教学模式");
                break;
        }

        if (GameOptions.Sound)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }

        loading.SetActive(true);

        PlayerFloorManager.goCollider.Clear();

        // Progress bar stages: 0.25 here, 0.5 after spawning, 0.75 at the end of InitializeMap,
        // and 1 in SetGameCamera.
        networkProgressBarUI.Initialized(0.25f);

        RandomAmbient();
        InstantiatePlayer();
        GetArmyGroupID();

        //频道聊天状态设定
        PlayerInformation.MyRoomChannel = PhotonNetwork.room.Name;
        ChatHandler.Instance.JoinRoomChannel(PlayerInformation.MyRoomChannel);
    }

    private void RandomAmbient()
    {
        Random.InitState(PhotonNetwork.room.Name.GetHashCode());
        ambientSystem.RandomAmbientlLight();
    }

    /// <summary>
    /// Set by InstantiatePlayer and read by GetArmyGroupID, InitializeMap and SetGameCamera, so
    /// spawning must happen first.
    /// </summary>
    GameObject myHuman;
    private void InstantiatePlayer()
    {

        // Spawned at (0, 1000, 0); InitializeMap later moves it to its side's start point.
        GameObject go = PhotonNetwork.Instantiate("Human", new Vector3(0, 1000, 0), Quaternion.identity, 0);
        go.GetComponent<Human>().Initialized(true, false);
        myHuman = go;

        networkProgressBarUI.SetTargetSliderValue(0.5f);
    }

    void GetArmyGroupID()
    {
        if (PlayerInformation.MyTeamID == string.Empty)
        {
            Debug.Log("单人进入");
            armyGroupManager.Initialized(myHuman.GetComponent<Human>(), InitializeMap);
        }
        else
        {
            Debug.Log("组队进入");
            if (TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID()))
            {
                Debug.Log("我是队长");
                armyGroupManager.Initialized(myHuman.GetComponent<Human>(), InitializeMap);
            }
            else
            {
                Debug.Log("我不是队长");
                // Non-leaders poll every 0.1 s until FindTeamLeader finds their leader with a side
                // assigned.
                InvokeRepeating("FindTeamLeader", 0, 0.1f);
            }
        }
    }

    /// <summary>
    /// Blue is checked before Red. A leader counts only once its armyGroupID is non-empty. The
    /// first match stops polling, adopts that side and runs InitializeMap; otherwise polling
    /// continues.
    /// </summary>
    void FindTeamLeader()
    {
        Debug.Log("正在寻找队长");
        for (int i = 0; i < armyGroupManager.aramyGroupHumanList_Blue.Count; i++)
        {
            if (TeamInfosManager.IsLeader(armyGroupManager.aramyGroupHumanList_Blue[i].id) && armyGroupManager.aramyGroupHumanList_Blue[i].armyGroupID != string.Empty && armyGroupManager.aramyGroupHumanList_Blue[i].armyGroupID != null)
            {
                Debug.Log("队长在蓝队");
                CancelInvoke("FindTeamLeader");
                PlayerInformation.MyArmyGroupID = "Blue";
                InitializeMap();
                return;
            }
        }
        for (int i = 0; i < armyGroupManager.aramyGroupHumanList_Red.Count; i++)
        {
            if (TeamInfosManager.IsLeader(armyGroupManager.aramyGroupHumanList_Red[i].id) && armyGroupManager.aramyGroupHumanList_Red[i].armyGroupID != string.Empty && armyGroupManager.aramyGroupHumanList_Red[i].armyGroupID != null)
            {
                Debug.Log("队长在红队");
                CancelInvoke("FindTeamLeader");
                PlayerInformation.MyArmyGroupID = "Red";
                InitializeMap();
                return;
            }
        }
    }

    void InitializeMap()
    {
        // Side name plus the text after '/' in the room name forms the army chat channel; for
        // example "Red" with "1234" gives "Red1234".
        PlayerInformation.MyArmyGroupChannel = PlayerInformation.MyArmyGroupID + PhotonNetwork.room.Name.Split('/')[1];
        ChatHandler.Instance.JoinArmyGroupChannel(PlayerInformation.MyArmyGroupChannel);
        myHuman.GetComponent<Human>().SetIDAndName(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID, PlayerInformation.MyName, PlayerInformation.Level, PlayerInformation.VipLv);
        // Ground camera mode is used here, with no airplane setup.
        gameCamera.GroundMode();

        // If MyArmyGroupID is neither Blue nor Red, the player is not moved and no tile is
        // requested, so SetGameCamera is not reached.
        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            myHuman.transform.position = blueStartPoint.position;
            // Start point x and z divided by 1000 give the tile; a point at (1500, 3200) requests
            // tile (1, 3).
            mapsManager.ResetMapsCheckDistanceTime(Mathf.FloorToInt(blueStartPoint.position.x / 1000), Mathf.FloorToInt(blueStartPoint.position.z / 1000), SetGameCamera, true);
        }
        else if(PlayerInformation.MyArmyGroupID == "Red")
        {
            myHuman.transform.position = redStartPoint.position;
            mapsManager.ResetMapsCheckDistanceTime(Mathf.FloorToInt(redStartPoint.position.x / 1000), Mathf.FloorToInt(redStartPoint.position.z / 1000), SetGameCamera, true);
        }

        //完成载入
        networkProgressBarUI.SetTargetSliderValue(0.75f);
    }

    /// <summary>
    /// Last loading step: the camera follows the player, the bar reaches 1, and the loading screen
    /// closes one second later.
    /// </summary>
    void SetGameCamera()
    {
        gameCamera.SetTarget(myHuman.transform);
        networkProgressBarUI.SetTargetSliderValue(1);
        Invoke("CloseLoadingTexture", 1);
    }

    void CloseLoadingTexture()
    {
        loading.SetActive(false);
        networkProgressBarUI.Close();
    }
}
