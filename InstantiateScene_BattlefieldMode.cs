/*
 * Loads a two-sided helicopter-drop match. Awake sets the game mode and parses a seed from the
 * room name. With that seed it picks a battle area, which places the poison gas, plane, both
 * helicopter spawn points, the airship and the minimap camera. It then spawns the local player and
 * resolves the player's side, either directly through ArmyGroupManager or by polling for the team
 * leader. InitializeMap joins the side's chat channel, boards the player onto their side's
 * helicopter and requests the start map tile. SetGameCamera is the final callback, and it closes
 * the loading screen one second later.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;

public class InstantiateScene_BattlefieldMode : PunBehaviour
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

    [SerializeField]
    Vector3 randomPosition = new Vector3();

    [SerializeField]
    CloudSystem cloudSystem_Airplane;
    [SerializeField]
    Transform plane;

    [SerializeField]
    BattleArea[] battleAreas;
    /// <summary>
    /// Chosen in Awake from battleAreas using the room seed, so every client that parses the same
    /// seed gets the same index.
    /// </summary>
    BattleArea battleArea;
    [SerializeField]
    PoisonGas poisonGas;

    [SerializeField]
    Helicopter_RespawnPoint helicopter_RespawnPoint_Blue;
    [SerializeField]
    Helicopter_RespawnPoint helicopter_RespawnPoint_Red;
    [SerializeField]
    Airship airship;
    [SerializeField]
    Camera miniMap_Camera_2;
    [SerializeField]
    ForceKillsSystem forceKillsSystem;

    public CreateManager createManager;
    public NetworkProgressBarUI networkProgressBarUI;
    /// <summary>
    /// 播放地图加载中的FPS视窗
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// 地图载入异常管理
    /// </summary>
    [SerializeField]
    LoadSceneError loadSceneError;

    /// <summary>
    /// Runs after Awake's setup: it forces a garbage collection and unloads assets that are no
    /// longer referenced.
    /// </summary>
    private void Start()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameManager.gameState = GameState.Playing;
        // A GameMode string outside these four cases leaves GameManager.gameMode unchanged.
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
            case "BattlefieldMode":
                GameManager.gameMode = GameMode.BattlefieldMode;
                Debug.Log("战地模式");
                break;
        }

        // The room name must contain '/' followed by an integer; for example "x/1234" seeds Random
        // with 1234. Without it, the indexing or int.Parse throws.
        GameManager.gameRandomSeed = int.Parse(PhotonNetwork.room.Name.Split('/')[1]);
        Random.InitState(GameManager.gameRandomSeed);
        // Integer Random.Range excludes its max, so for 3 areas the index is 0, 1 or 2.
        battleArea = battleAreas[Random.Range(0, battleAreas.Length)];

        poisonGas.transform.position = battleArea.poisonGas.transform.position;
        // The plane sits above the gas centre at height 999, and InstantiatePlayer spawns the
        // player one unit above it.
        plane.transform.position = new Vector3(battleArea.poisonGas.transform.position.x, 999, battleArea.poisonGas.transform.position.z);
        helicopter_RespawnPoint_Blue.transform.position = battleArea.blue.transform.position;
        helicopter_RespawnPoint_Red.transform.position = battleArea.red.transform.position;
        airship.Initialized(battleArea.poisonGas.transform.position);
        miniMap_Camera_2.transform.position = new Vector3(battleArea.poisonGas.transform.position.x, 120, battleArea.poisonGas.transform.position.z);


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

        // RandomAmbient reseeds Random from the room name hash, so it must run after the battle
        // area has been drawn from the seeded sequence.
        RandomAmbient();
        poisonGas.Initialized();
        // InstantiatePlayer must come before GetArmyGroupID because the later steps read myHuman.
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

    private void InstantiatePlayer()
    {

        GameObject go = PhotonNetwork.Instantiate("Human", new Vector3(plane.transform.position.x, plane.transform.position.y + 1, plane.transform.position.z), Quaternion.identity, 0);
        go.GetComponent<Human>().Initialized(true, false);
        myHuman = go;

        networkProgressBarUI.SetTargetSliderValue(0.5f);
    }

    GameObject myHuman;
    /// <summary>
    /// Solo players and team leaders get their side from ArmyGroupManager, which calls
    /// InitializeMap back. Other team members poll every 0.5 s until their leader appears in one of
    /// the side lists.
    /// </summary>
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
                InvokeRepeating("FindTeamLeader", 0, 0.5f);
            }
        }
    }

    /// <summary>
    /// Blue is checked before Red. A leader counts only once its armyGroupID is non-empty, and the
    /// first match stops polling and adopts that side. If no leader is found, polling continues and
    /// loading stays at 0.5.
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
        // Side name plus the seed text forms the army chat channel; for example "Blue" with seed
        // "1234" gives "Blue1234".
        PlayerInformation.MyArmyGroupChannel = PlayerInformation.MyArmyGroupID + PhotonNetwork.room.Name.Split('/')[1];
        ChatHandler.Instance.JoinArmyGroupChannel(PlayerInformation.MyArmyGroupChannel);
        myHuman.GetComponent<Human>().SetIDAndName(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID, PlayerInformation.MyName, PlayerInformation.Level, PlayerInformation.VipLv);
        gameCamera.AirplaneMode();
        myHuman.GetComponent<Human>().humanPlayerControl.gameItemButtonCenter.AirplaneMode();
        // If MyArmyGroupID is neither Blue nor Red, no helicopter boarding or map tile request
        // happens, so SetGameCamera is not reached and the loading screen remains.
        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            myHuman.GetComponent<Human>().GetOnPlane(helicopter_RespawnPoint_Blue.transform);
            // Dividing world coordinates by 1000 gives the map tile index; a start point at x
            // 2350, z 870 requests tile (2, 0). SetGameCamera is passed as the completion
            // callback.
            mapsManager.ResetMapsCheckDistanceTime(Mathf.FloorToInt(blueStartPoint.position.x / 1000), Mathf.FloorToInt(blueStartPoint.position.z / 1000), SetGameCamera, true);
            cloudSystem_Airplane.PersetInstantiateCloud(helicopter_RespawnPoint_Blue.transform.position);
            // The same 10 is passed to the countdown and to the own side's helicopter ForceJump.
            gameManager.StartForceJumpCountDown(10);
            helicopter_RespawnPoint_Blue.ForceJump(10);
            // The player's own helicopter is marked friendly and the other side's as enemy.
            helicopter_RespawnPoint_Blue.FriendlyHelicopter();
            helicopter_RespawnPoint_Red.EnemyHelicopter();
        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            myHuman.GetComponent<Human>().GetOnPlane(helicopter_RespawnPoint_Red.transform);
            mapsManager.ResetMapsCheckDistanceTime(Mathf.FloorToInt(redStartPoint.position.x / 1000), Mathf.FloorToInt(redStartPoint.position.z / 1000), SetGameCamera, true);
            cloudSystem_Airplane.PersetInstantiateCloud(helicopter_RespawnPoint_Red.transform.position);
            gameManager.StartForceJumpCountDown(10);
            helicopter_RespawnPoint_Red.ForceJump(10);
            helicopter_RespawnPoint_Red.FriendlyHelicopter();
            helicopter_RespawnPoint_Blue.EnemyHelicopter();
        }

        forceKillsSystem.Initialized();

        //完成载入
        networkProgressBarUI.SetTargetSliderValue(0.75f);
    }

    /// <summary>
    /// Last loading step: the camera follows the player, the bar reaches 1, the loading screen
    /// closes one second later, and loadSceneError records success.
    /// </summary>
    void SetGameCamera()
    {
        gameCamera.SetTarget(myHuman.transform);
        networkProgressBarUI.SetTargetSliderValue(1);
        Invoke("CloseLoadingTexture", 1);
        loadSceneError.LoadSceneSuccess();
    }

    void CloseLoadingTexture()
    {
        loading.SetActive(false);
        networkProgressBarUI.Close();
    }
}
