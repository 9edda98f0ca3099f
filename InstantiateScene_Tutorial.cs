/*
 * Sets up a tutorial session. Awake sets the game mode and sound, joins the room chat channel and
 * picks a seeded random point. The camera is moved to that point, and PlayerCreater searches near
 * it. PlayerCreater then calls MoveCameraAndInstantiatePlayer with the chosen position. That
 * method spawns the player, creates team info, attaches auto-heal and checks whether the tutorial
 * was already finished.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;

public class InstantiateScene_Tutorial : PunBehaviour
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
    GameTutorial gameTutorial;
    [SerializeField]
    AmbientSystem ambientSystem;

    [SerializeField]
    Vector3 centerPosition;
    [SerializeField]
    Vector3 randomPosition;

    [SerializeField]
    Vector2 mapSizeX = new Vector2(0, 4000);
    [SerializeField]
    Vector2 mapSizeZ = new Vector2(0, 4000);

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

        //频道聊天状态设定
        PlayerInformation.MyRoomChannel = PhotonNetwork.room.Name;
        ChatHandler.Instance.JoinRoomChannel(PlayerInformation.MyRoomChannel);

        PlayerFloorManager.goCollider.Clear();

        RandomMapAndShow();
    }

    public void RandomAmbient()
    {
        Random.InitState(PhotonNetwork.room.Name.GetHashCode());
        ambientSystem.RandomAmbientlLight();
    }

    public void RandomMapAndShow()
    {
        // Seeded from the team ID when there is one, otherwise from the player's network ID, each
        // combined with the room name. The start point therefore repeats for the same team or
        // player in the same room.
        if(PlayerInformation.MyTeamID != string.Empty)
        {
            Random.InitState((PlayerInformation.MyTeamID + PhotonNetwork.room.Name).GetHashCode());
        }
        else
        {
            Random.InitState((PlayerInformation.GetPlayerNetworkID() + PhotonNetwork.room.Name).GetHashCode());
        }
        
        // Float Range within mapSizeX and mapSizeZ; unlike the other scene setups, the point is
        // not snapped to a tile centre.
        randomPosition = new Vector3(Random.Range(mapSizeX.x, mapSizeX.y), 0, Random.Range(mapSizeZ.x, mapSizeZ.y));
        gameCamera.SetPosition(randomPosition);         //镜头板块移动至生成位置
        FindInstantiatePoint();
    }

    private void FindInstantiatePoint()
    {
        // 10 is passed with the centre to PlayerCreater's search; the callback receives the chosen
        // spawn position.
        playerCreater.FindInstantiatePoint(randomPosition, 10, MoveCameraAndInstantiatePlayer);
    }

    private void MoveCameraAndInstantiatePlayer(Vector3 _randomPosition)
    {
        GameObject go = PhotonNetwork.Instantiate("Human", _randomPosition, Quaternion.identity, 0);
        Human human = go.GetComponent<Human>();
        human.Initialized(true, false);
        TeamInfosManager.MyTeamInfo_Create();
        // MyTeamInfo_Create runs before FindMyTeam, and the same MyTeamID is passed for both of
        // its parameters.
        human.FindMyTeam(PlayerInformation.MyTeamID, PlayerInformation.MyTeamID);
        human.gameObject.AddComponent<HumanTutorialAutoHeal>().Initialized(human);
        // The camera goes back to the search centre randomPosition, not to the spawn point
        // _randomPosition.
        gameCamera.SetPosition(randomPosition);         //镜头板块移动至生成位置

        gameTutorial.CheckTutorialWasFinished();
    }

    void CloseLogo()
    {
        gameManager.DestroyLogo();
        gameManager.StartGameButtonOpen();
    }
}
