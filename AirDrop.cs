/*
 * Runs one supply drop from a precomputed AirDropInfo: a plane flies a straight line, a crate
 * falls straight down, and pre-spawned loot and cars are revealed. Each position is recomputed
 * every frame from the shared clock (totalPassTime + extraPassTime) minus a start time, times a
 * speed, so it does not depend on frame rate or on how long the object has existed. Initialized
 * must run before the first Update, because Update reads gameSyncTimer and airDropInfo, which are
 * set there. After the crate lands, a smoke effect is switched on or off once per second by its
 * distance to the camera.
 */
using UnityEngine;

public class AirDrop : MonoBehaviour {

	[SerializeField]
	private Transform airplane;
	[SerializeField]
	private Transform airplaneSign;
	[SerializeField]
	private Transform airDropObj;
	[SerializeField]
	private Transform airDropSign;
	[SerializeField]
	private ParticleSystem signelSmokeParticle;

	[SerializeField]
	private GameObject parachute;
	[SerializeField]
	private GameObject parachuteBox_Close;
	[SerializeField]
	private GameObject parachuteBox_Open;

	[SerializeField]
	private Transform[] propellors;

	private AirDropInfo airDropInfo;
	private PoisonGas poisonGas;

	private float airplaneTotalMoveDistance;
	private float airDropObjTotalMoveDistance;
	private bool isAirplaneMove;
	private bool isAirDropObjMove;
	private bool isInstantiated;

	private bool isAirDropFinish;

	private GameCamera gameCamera;

	private BroadcastSystem broadcastSystem;

	private GameSyncTimer gameSyncTimer;

	/// <summary>
	/// Finds the scene singletons by tag, stores the drop data, and precomputes path lengths and
	/// the plane's facing. For example, a start of (0,100,0) and an end of (6000,100,0) give a
	/// length of 6000 and a rotation facing +x. The broadcast is skipped while the synced local
	/// time is 3 seconds or less.
	/// </summary>
	public void Initialized( AirDropInfo _airDropInfo , PoisonGas _poisonGas ) {
		broadcastSystem = GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>();
		gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
		if( broadcastSystem && gameSyncTimer.localTime > 3f ) {
			if( Localization.language == "English" ) {
				broadcastSystem.AddNewBroadcastMessage("[FFCE00FF]空投飞机正在接近，请留意小地图");
			} else {
				broadcastSystem.AddNewBroadcastMessage("[FFCE00FF]空投飞机正在接近，请留意小地图");
			}
		}
		gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
		airDropInfo = _airDropInfo;
		poisonGas = _poisonGas;
		airplaneTotalMoveDistance = ( airDropInfo.airplaneEndPoint - airDropInfo.airplaneStartPoint ).magnitude;
		// With the points AirDropSystem builds, the crate start sits exactly 100 units above the
		// landing point, so this length is 100.
		airDropObjTotalMoveDistance = ( airDropInfo.itemsCreateStartPoint - airDropInfo.airDropObjAndSignStartPoint ).magnitude;
		airplane.rotation = Quaternion.FromToRotation( Vector3.forward , airDropInfo.airplaneEndPoint - airDropInfo.airplaneStartPoint );
		airplaneSign.rotation = airplane.rotation;
		isAirplaneMove = true;
	}

	private void Update() {
		// Reveals the loot and cars once, at itemsCreateStartTime. This check is separate from the
		// crate's landing check. Null entries are skipped.
		if( !isInstantiated && (float)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= airDropInfo.itemsCreateStartTime ) {
			isInstantiated = true;
			for( int i = 0; i < airDropInfo.gameItemList.Count; i++ ) {
				if( airDropInfo.gameItemList[i] != null ) {
					airDropInfo.gameItemList[i].OpenGameObject();
				}
			}
			for( int j = 0; j < airDropInfo.carList.Count; j++ ) {
				if( airDropInfo.carList[j] != null ) {
					airDropInfo.carList[j].Active();
				}
			}
		}

		if( isAirplaneMove ) {
			AirplaneMove();
		}

		// Crate phase: wait for airDropObjAndSignStartTime, then show the crate and the ground
		// sign, then move the crate each frame until it lands.
		if( !isAirDropFinish ) {
			if( isAirDropObjMove ) {
				AirDropObjMove();
			} else {
				//檢查需不需要出發開始降落
				if( (float)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= airDropInfo.airDropObjAndSignStartTime ) {
					isAirDropObjMove = true;
					airDropObj.gameObject.SetActive( true );
					airDropSign.position = airDropInfo.itemsCreateStartPoint;
					airDropSign.gameObject.SetActive( true );//地面的符號
					if( broadcastSystem && gameSyncTimer.localTime > 3f ) {
						broadcastSystem.AddNewBroadcastMessage("[FFCE00FF]" + Localization.Get("Air-drop has been released", true));
					}
				}
			}
		}

		// 7200 degrees per second is 20 turns per second, applied only while the plane is visible.
		if( airplane.gameObject.activeSelf ) {
			for( int i=0; i < propellors.Length; i++ ) {
				propellors[i].Rotate( 0f , 0f , 7200f * Time.deltaTime );
			}
		}

	}

	private void AirplaneMove() {
		// The direction is normalized before y is zeroed, so the horizontal step is shorter than
		// the speed when the path slopes.
		Vector3 moveVector = ( airDropInfo.airplaneEndPoint - airDropInfo.airplaneStartPoint ).normalized;
		moveVector.y = 0f;
		// Example: 10 s after airplaneStartTime at speed 56, the plane is 560 units along the
		// path.
		float nowMoveDistance = ( (float)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime - airDropInfo.airplaneStartTime ) * airDropInfo.airplaneMoveSpeed;
		Vector3 nowPosition = airDropInfo.airplaneStartPoint + nowMoveDistance * moveVector;
		airplane.position = nowPosition;
		// The map sign follows the plane, flattened onto y = 0.
		nowPosition.y = 0f;
		airplaneSign.position = nowPosition;
		//檢查飛機移動距離是否大於目標移動距離
		if( nowMoveDistance >= airplaneTotalMoveDistance ) {
			isAirplaneMove = false;
			airplane.gameObject.SetActive( false );
			airplaneSign.gameObject.SetActive( false );
		}
	}

	private void AirDropObjMove() {
		Vector3 moveVector = Vector3.down;
		// Example: 4 s after the start time at a fall speed of 10, the crate is 40 units below its
		// start point.
		float nowMoveDistance = ( (float)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime - airDropInfo.airDropObjAndSignStartTime ) * airDropInfo.airDropFallSpeed;
		Vector3 nowPosition = airDropInfo.airDropObjAndSignStartPoint + nowMoveDistance * moveVector;
		airDropObj.position = nowPosition;
		//檢查目標物件移動距離是否大於目標移動距離
		if( nowMoveDistance >= airDropObjTotalMoveDistance ) {
			isAirDropObjMove = false;
			isAirDropFinish = true;
			airDropObj.position=airDropInfo.itemsCreateStartPoint;
			signelSmokeParticle.Play();
			parachute.SetActive( false );
			parachuteBox_Close.SetActive( false );
			parachuteBox_Open.SetActive( true );
			InvokeRepeating( "SignelSmokeParticleCheckDistance" , 1f , 1f );
		}
	}

	private void SignelSmokeParticleCheckDistance() {
		// 12100 is 110 squared, so the smoke plays only while the camera is within 110 units.
		if( ( signelSmokeParticle.transform.position - gameCamera.transform.position ).sqrMagnitude > 12100f ) {
			if( signelSmokeParticle.isPlaying ) {
				signelSmokeParticle.Stop();
			}
		} else {
			if( !signelSmokeParticle.isPlaying ) {
				signelSmokeParticle.Play();
			}
		}
	}

}
