/*
 * Flies the players' transport plane along a randomized line aimed toward an early safe-area
 * center. It offers a parachute button while the plane is over the map and near the gas, and
 * forces a jump shortly before the last jump point. The route comes from the game random seed, so
 * any instance with the same seed and inputs computes the same line. Position is derived from the
 * synced total time in FixedUpdate, once network time is fixed.
 */
using UnityEngine;

public class Airplane : MonoBehaviour {

	public Vector3 mapCenterPoint;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 startJumpPosition;
	public Vector3 endJumpPosition;
	public float moveSpeed;

	private bool active;
	private bool isInitialized;

	[SerializeField]
	private NGUIGameObject parachutingButton;

	[SerializeField]
	private CloudSystem cloudSystem;

	[SerializeField]
	private Transform[] propellors;

	[SerializeField]
	private ChatBubble chatBubble_Prefab;
	[SerializeField]
	private Transform chatBubbleRoot;

	private GameSyncTimer gameSyncTimer;

	private BroadcastSystem broadcastSystem;

	[SerializeField]
	private PoisonGas poisonGas;
	private bool isEnterPoisonGasInside;

	private bool isJump;

	private void Awake() {
		gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
	}

	private void Start() {
		// Seeding before RandomPosition makes the route depend on gameRandomSeed rather than on
		// earlier Random use.
		Random.InitState( GameManager.gameRandomSeed );
		RandomPosition();
		broadcastSystem = GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>();
		// Checks the gas distance every 0.1 s, starting after 2 s, until the first hit cancels it.
		InvokeRepeating( "IsInsideThePoisonGas" , 2f , 0.1f );
	}

	private void Message1() {
		if( Localization.language == "English" ) {
			broadcastSystem.AddNewBroadcastMessage( "请点开左上角小地图" );
		} else {
			broadcastSystem.AddNewBroadcastMessage( "请点开左上角小地图" );
		}
	}

	private void Message2() {
		if( Localization.language == "English" ) {
			broadcastSystem.AddNewBroadcastMessage( "跳伞至白圈(安全区)内" );
		} else {
			broadcastSystem.AddNewBroadcastMessage( "跳伞至白圈(安全区)内" );
		}
	}

	/// <summary>
	/// Two uncapped rejection loops. The player-count thresholds 40, 20 and 10 pick gas step 0 to
	/// 3, as in AirDropSystem. The jump start must lie within 20° of the direction from the map
	/// center to the safe center. The jump end must be within 20° of the direction from the jump
	/// start to the safe center.
	/// </summary>
	public void RandomPosition() {
		bool rightPos = false;
		Vector3 safeCenter;
		while( !rightPos ) {
			startJumpPosition = mapCenterPoint + MyRandom.BetweenTwoCubesRandomPoint2D( 2000f , 2000f );
			if( PlayerInformation.StartGamePlayersCount >= 40 ) {
				safeCenter = poisonGas.targetPositionOfStep[0];
				safeCenter.y = mapCenterPoint.y;
			} else if( PlayerInformation.StartGamePlayersCount >= 20 ) {
				safeCenter = poisonGas.targetPositionOfStep[1];
				safeCenter.y = mapCenterPoint.y;
			} else if( PlayerInformation.StartGamePlayersCount >= 10 ) {
				safeCenter = poisonGas.targetPositionOfStep[2];
				safeCenter.y = mapCenterPoint.y;
			} else {
				safeCenter = poisonGas.targetPositionOfStep[3];
				safeCenter.y = mapCenterPoint.y;
			}
			if( Vector3.Angle( ( safeCenter - mapCenterPoint ).normalized , ( startJumpPosition - mapCenterPoint ).normalized ) <= 20f ) {
				rightPos = true;
			}
		}
		//飛機
		rightPos = false;
		while( !rightPos ) {
			endJumpPosition = mapCenterPoint + MyRandom.BetweenTwoCubesRandomPoint2D( 2000f , 2000f );
			if( PlayerInformation.StartGamePlayersCount >= 40 ) {
				safeCenter = poisonGas.targetPositionOfStep[0];
				safeCenter.y = mapCenterPoint.y;
			} else if( PlayerInformation.StartGamePlayersCount >= 20 ) {
				safeCenter = poisonGas.targetPositionOfStep[1];
				safeCenter.y = mapCenterPoint.y;
			} else if( PlayerInformation.StartGamePlayersCount >= 10 ) {
				safeCenter = poisonGas.targetPositionOfStep[2];
				safeCenter.y = mapCenterPoint.y;
			} else {
				safeCenter = poisonGas.targetPositionOfStep[3];
				safeCenter.y = mapCenterPoint.y;
			}
			if( Vector3.Angle( ( safeCenter - startJumpPosition ).normalized , ( endJumpPosition - startJumpPosition ).normalized ) <= 20f ) {
				rightPos = true;
			}
		}
		startPosition = startJumpPosition + ( startJumpPosition - endJumpPosition ).normalized * 500;//始點
		endPosition = endJumpPosition + ( endJumpPosition - startJumpPosition ).normalized * 500;//目標移動位置
		transform.position = startPosition;
		transform.rotation = Quaternion.FromToRotation( Vector3.forward , endPosition - startPosition );
		cloudSystem.PersetInstantiateCloud( startPosition );
	}


	private void Move() {
		Vector3 moveVector = ( endPosition - startPosition ).normalized;
		moveVector.y = 0f;
		// Distance is measured from match time zero, not from a per-plane start time.
		float tempDis = ( float )gameSyncTimer.totalPassTime * moveSpeed;
		transform.position = startPosition + ( float )gameSyncTimer.totalPassTime * moveSpeed * moveVector;
		if( !isJump ) {
			// Forces the jump 250 units before endJumpPosition, then switches the camera and the
			// local player's human to parachuting. isJump keeps this from repeating.
			if( tempDis > ( startPosition - endJumpPosition ).magnitude - 250f ) {
				Jump();
				GameObject.FindGameObjectWithTag("GameCamera").GetComponent<GameCamera>().ParachutingMode();
				GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().FindHumanByID( PlayerInformation.GetPlayerNetworkID() ).Parachuting();
			}
		}
	}

	private void Update() {
		if( !isJump ) {
			// The button is shown only inside the square from 0 to 4000 on x and z, and only after
			// the gas check has passed once.
			if( transform.position.x > 0f && transform.position.x < 4000f && transform.position.z > 0f && transform.position.z < 4000f && isEnterPoisonGasInside == true ) {
				if( !parachutingButton.isShow ) {
					parachutingButton.Show();
				}
			} else {
				if( parachutingButton.isShow ) {
					parachutingButton.Hide();
				}
			}
		} else {
			if( parachutingButton.isShow ) {
				parachutingButton.Hide();
			}
		}
		for( int i = 0; i < propellors.Length; i++ ) {
			propellors[i].Rotate( 0f , 0f , 7200f * Time.deltaTime );
		}
	}

	private void IsInsideThePoisonGas() {
		if( !isEnterPoisonGasInside ) {
			// Horizontal distance check: the gas center is raised to the plane's height. Example:
			// a size of 10 allows 1100 units.
			if( ( new Vector3( poisonGas.transform.position.x , transform.position.y , poisonGas.transform.position.z ) - transform.position ).magnitude <= poisonGas.GetNowSize() * 100f + 100f ) {
				isEnterPoisonGasInside = true;
				CancelInvoke( "IsInsideThePoisonGas" );
			}
		}
	}

	private void FixedUpdate() {
		if( gameSyncTimer.isFixNetworkTime ) {
			Move();
		}
	}

	/// <summary>
	/// Also called by Move for the forced jump.
	/// </summary>
	public void Jump() {
		isJump = true;
		parachutingButton.Hide();
	}

	public void Say( string id , string message ) {
		// Bubbles appear only when IsChinese returns true. Each is offset randomly up to 150 units
		// on the flat plane, at a height of 172.
		if( SenesitiveWord.IsChinese( message ) ) {
			Vector3 offsetPosition = MyRandom.BetweenTwoSpheresRandomPoint2D( 0f , 150f );
			offsetPosition.y = 172f;
			GamePool.chatBubblePool.Spawn( transform.position + offsetPosition , Quaternion.Euler( new Vector3( 90 , 45 , 0 ) ) ).GetComponent<ChatBubble>().SetMessage( id , message , transform , offsetPosition , 150f );
		}
	}

}

public class AirDropPointMark {

	public int x;
	public int y;
	public bool mark;

}
