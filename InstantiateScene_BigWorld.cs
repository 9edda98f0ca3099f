/*
 * Loads a free-roam map session. Awake sets the game mode, sound and progress bar, then seeds
 * ambient light from the room name. It initializes the gas, bombing and air drop systems, creates
 * items and cars, and picks a start map tile. MapsManager is given SetGameCamera as its callback;
 * that method points the camera at the airplane and spawns the player at the airplane's position.
 * The loading screen then closes one second later.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;

public class InstantiateScene_BigWorld : PunBehaviour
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
    Airplane airplane;
    [SerializeField]
    PoisonGas poisonGas;
    [SerializeField]
    BombingSystem bombingSystem;
    [SerializeField]
    AirDropSystem airDropSystem;

    [SerializeField]
    Vector3 centerPosition;
    [SerializeField]
    Vector3 randomPosition;

    [SerializeField]
    Vector2 mapSizeX = new Vector2(0, 4000);
    [SerializeField]
    Vector2 mapSizeZ = new Vector2(0, 4000);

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

        // Progress bar stages: 0.2 here, 0.33 after items and cars, 0.66 once the tile is
        // requested, then 0.9 and 1 in the callback chain.
        networkProgressBarUI.Initialized(0.2f);

        RandomAmbient();
        poisonGas.Initialized();
        bombingSystem.Initialized();
        airDropSystem.Initialized();
        CreateItemsAndCars();
        RandomMapAndShow();
    }

    public void RandomAmbient()
    {
        // Reseeds Random from the room name so that ambient light is drawn from the same sequence
        // on every client in the room.
        Random.InitState(PhotonNetwork.room.Name.GetHashCode());
        ambientSystem.RandomAmbientlLight();
    }

    public void RandomMapAndShow()
    {
        // Seeded from team ID plus room name, so teammates in one room get the same tile; a solo
        // player's empty team ID leaves just the room name.
        Random.InitState((PlayerInformation.MyTeamID + PhotonNetwork.room.Name).GetHashCode());
        Debug.Log("随机地图板块");

        centerPosition = new Vector3(Random.Range(0, mapSizeX.y), 0, Random.Range(0, mapSizeZ.y));
        Vector2 mapOfXY = new Vector2();
        // Example: a roll of (2350, 870) gives tile (2, 0), and the centre is snapped to (2500,
        // 500), the middle of that 1000-unit tile.
        mapOfXY.x = Mathf.FloorToInt(centerPosition.x / 1000);
        mapOfXY.y = Mathf.FloorToInt(centerPosition.z / 1000);
        centerPosition.x = mapOfXY.x * 1000 + 500;
        centerPosition.z = mapOfXY.y * 1000 + 500;
        randomPosition = centerPosition;
        mapsManager.ShowMap((int)mapOfXY.x, (int)mapOfXY.y, SetGameCamera);
        networkProgressBarUI.SetTargetSliderValue(0.66f);
    }

    void InstantiatePlayer(Vector3 position)
    {
        Debug.Log("生成玩家   " + position);
        // Spawned at the airplane's position, which SetGameCamera passes in after the tile
        // callback.
        GameObject go = PhotonNetwork.Instantiate("Human", position, Quaternion.identity, 0);
        go.GetComponent<Human>().Initialized(true, false);

        networkProgressBarUI.SetTargetSliderValue(1);
        Invoke("CloseLoadingTexture", 1);
    }

    void CreateItemsAndCars()
    {
        createManager.Initialized();
        networkProgressBarUI.SetTargetSliderValue(0.33f);
    }

    void SetGameCamera()
    {
        gameCamera.AirplaneMode();
        gameCamera.SetTarget(airplane.transform);
        networkProgressBarUI.SetTargetSliderValue(0.9f);
        InstantiatePlayer(airplane.transform.position);
    }

    void CloseLoadingTexture()
    {
        loading.SetActive(false);
        networkProgressBarUI.Close();
    }
}
