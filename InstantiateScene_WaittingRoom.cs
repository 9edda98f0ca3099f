/*
 * Prepares the waiting room when the scene loads. Awake reads the room's GameMode property into
 * GameManager.gameMode, applies the sound option, joins a chat channel named after the room and
 * clears the floor collider list. It then picks the lighting, creates items and cars, and chooses
 * a spawn area. UnityEngine.Random is reseeded before each random step, first from the room name
 * alone and then from the team or player id plus the room name. PlayerCreater searches for the
 * spawn point and calls back MoveCameraAndInstantiatePlayer, which creates the networked Human and
 * moves the camera.
 */
using UnityEngine;
using System;

public class InstantiateScene_WaittingRoom : Photon.PunBehaviour
{
	public CreateManager createManager;
	[SerializeField]
	private PlayerCreater playerCreater;
	[SerializeField]
	private MapsManager mapsManager;//地图的管理
	[SerializeField]
	private GameManager gameManager;
	[SerializeField]
	private GameCamera gameCamera;
	[SerializeField]
	private GameTutorial gameTutorial;
	[SerializeField]
	private AmbientSystem ambientSystem;
	//
	[SerializeField]
	private Vector3 centerPosition;
	[SerializeField]
	private Vector3 randomPosition;
	[SerializeField]
	private Vector2 mapSizeX = new Vector2(0, 4000);
	[SerializeField]
	private Vector2 mapSizeZ = new Vector2(0, 4000);

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//永不休眠
		GameManager.gameState = GameState.WaittingRoom;//设置游戏状态
		//获取游戏模式
		switch ((string)PhotonNetwork.room.CustomProperties["GameMode"])
		{
			// A missing or unknown GameMode value matches no case, so GameManager.gameMode keeps
			// its previous value.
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

		//设置声音开关
		if (GameOptions.Sound)
		{
			AudioListener.pause = false;
		}
		else
		{
			AudioListener.pause = true;
		}

		//每次进入大厅改变一个房间聊天频道
		PlayerInformation.MyRoomChannel = PhotonNetwork.room.Name;
		ChatHandler.Instance.JoinRoomChannel(PlayerInformation.MyRoomChannel);
		//强行清除第二地板碰撞体列表
		PlayerFloorManager.goCollider.Clear();
		//随机出环境光照
		RandomAmbient();
		//生成载具物品
		CreateItemsAndCars();
		//随机出地图,显示摄像机位置
		RandomMapAndShow();
	}

	//随机出环境光照
	public void RandomAmbient()
	{
		//随机种子参照系
		UnityEngine.Random.InitState(PhotonNetwork.room.Name.GetHashCode());
		ambientSystem.RandomAmbientlLight();
	}

	//随机出地图,显示摄像机位置
	public void RandomMapAndShow()
	{
		if (PlayerInformation.MyTeamID != string.Empty)//玩家有队伍
		{
			// Players with the same MyTeamID in the same room get the same seed and therefore the
			// same randomPosition. A player without a team is seeded from their own network id
			// instead.
			UnityEngine.Random.InitState((PlayerInformation.MyTeamID + PhotonNetwork.room.Name).GetHashCode());
		}
		else//玩家无队伍
		{
			UnityEngine.Random.InitState((PlayerInformation.GetPlayerNetworkID() + PhotonNetwork.room.Name).GetHashCode());
		}
		// With the default ranges x and z fall in 0 to 4000 and y is 0; the camera is moved there
		// at once, before any ground point is found.
		randomPosition = new Vector3(UnityEngine.Random.Range(mapSizeX.x, mapSizeX.y), 0, UnityEngine.Random.Range(mapSizeZ.x, mapSizeZ.y));
		gameCamera.SetPosition(randomPosition);

		//根据随机出来的位置去生成出生点
		FindInstantiatePoint();
	}

	//在范围里面开启射线找到出生点位置
	private void FindInstantiatePoint()
	{
		// The callback runs only once PlayerCreater has found a point near randomPosition, so the
		// Human is created after that search.
		playerCreater.FindInstantiatePoint(randomPosition, 10f, MoveCameraAndInstantiatePlayer);
	}

	//移动摄像机并且生成主角
	private void MoveCameraAndInstantiatePlayer(Vector3 _randomPosition)
	{
		//生成主角
		GameObject go = PhotonNetwork.Instantiate("Human", _randomPosition, Quaternion.identity, 0);
		go.GetComponent<Human>().Initialized(true, false);

		gameCamera.SetPosition(randomPosition);//设置摄像机的位置
		gameTutorial.CheckTutorialWasFinished();//如果以前完成，就直接关教学，反之引导教学
	}

	//生成buff,随机物品和载具
	private void CreateItemsAndCars()
	{
		createManager.Initialized();
	}

	private void CloseLogo()
	{
		gameManager.DestroyLogo();
		gameManager.StartGameButtonOpen();
	}
}
