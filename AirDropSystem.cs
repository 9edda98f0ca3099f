/*
 * Schedules every supply drop of a match. Initialized creates one AirDropInfo per chosen
 * poison-gas step, pre-spawns that drop's loot hidden and its cars asleep, and sorts the records
 * by airplane start time. Update then instantiates an AirDrop prefab for the next record once the
 * shared clock reaches its start time, and disables itself after the last one. Initialized must
 * run before Update, which indexes the list directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirDropSystem : MonoBehaviour {

	[SerializeField]
	private PoisonGas poisonGas;

	[SerializeField]
	private CreateManager createManager;
	[SerializeField]
	private WeaponsAndItemsDepot weaponsAndItemsDepot;

	[SerializeField]
	private GameCamera gameCamera;

	[SerializeField]
	private Vector3 mapCenterPoint;
	public AirDropZone[] airDropZones;

	/// <summary>
	/// Index of the next record to launch. It stays in range because Update disables the component
	/// after the last launch.
	/// </summary>
	private int nowIndex;

	[SerializeField]
	private AirDrop airDrop_Prefab;

	private GameSyncTimer gameSyncTimer;

	[SerializeField]
	private int airplaneMoveSpeed = 56;
	[SerializeField]
	private int fallSpeed = 10;

	private List<AirDropInfo> airDropInfos = new List<AirDropInfo>();

	private void Update() {
		// Launches at most one drop per frame, so two drops with equal start times go out on
		// consecutive frames.
		if( ( float )gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= airDropInfos[nowIndex].airplaneStartTime ) {
			Instantiate(airDrop_Prefab).GetComponent<AirDrop>().Initialized( airDropInfos[nowIndex] , poisonGas );
			nowIndex++;
			if( nowIndex >= airDropInfos.Count ) {
				enabled = false;
			}
		}
	}

	public void Initialized() {
		gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();

		// Fewer players means later gas steps. Random.Range with ints excludes the upper bound, so
		// Range(1,5) yields 1 to 4 and Range(4,5) always yields 4. The extra drops have a 30% and
		// a 10% chance and may repeat a step. Example: 25 players always get steps 2 and 4.
		if( GameManager.gameMode == GameMode.BattleRoyaleMode ) {
			if( PlayerInformation.StartGamePlayersCount >= 40 ) {
				AddAirDropInfo( 1 );
				AddAirDropInfo( 3 );
				if( Random.Range( 0 , 100 ) < 30 ) {
					AddAirDropInfo( Random.Range( 1 , 5 ) );
				}
				if( Random.Range( 0 , 100 ) < 10 ) {
					AddAirDropInfo( Random.Range( 1 , 5 ) );
				}
			} else if( PlayerInformation.StartGamePlayersCount >= 20 ) {
				AddAirDropInfo( 2 );
				AddAirDropInfo( 4 );
				if( Random.Range( 0 , 100 ) < 30 ) {
					AddAirDropInfo( Random.Range( 2 , 5 ) );
				}
				if( Random.Range( 0 , 100 ) < 10 ) {
					AddAirDropInfo( Random.Range( 2 , 5 ) );
				}
			} else if( PlayerInformation.StartGamePlayersCount >= 10 ) {
				AddAirDropInfo( 3 );
				AddAirDropInfo( 5 );
				if( Random.Range( 0 , 100 ) < 30 ) {
					AddAirDropInfo( Random.Range( 3 , 5 ) );
				}
				if( Random.Range( 0 , 100 ) < 10 ) {
					AddAirDropInfo( Random.Range( 3 , 5 ) );
				}
			} else {
				AddAirDropInfo( 4 );
				AddAirDropInfo( 5 );
				if( Random.Range( 0 , 100 ) < 30 ) {
					AddAirDropInfo( Random.Range( 4 , 5 ) );
				}
				if( Random.Range( 0 , 100 ) < 10 ) {
					AddAirDropInfo( Random.Range( 4 , 5 ) );
				}
			}
		} else {
			AddAirDropInfo( 1 );
			AddAirDropInfo( 3 );
			if( Random.Range( 0 , 100 ) < 30 ) {
				AddAirDropInfo( Random.Range( 1 , 5 ) );
			}
			if( Random.Range( 0 , 100 ) < 10 ) {
				AddAirDropInfo( Random.Range( 1 , 5 ) );
			}
		}

		//排序(由小到大)
		for( int i = 0; i < airDropInfos.Count - 1; i++ ) {
			for( int j = 0; j < airDropInfos.Count - 1 - i; j++ ) {
				if( airDropInfos[j].airplaneStartTime > airDropInfos[j + 1].airplaneStartTime ) {
					AirDropInfo saveData = airDropInfos[j];
					airDropInfos[j] = airDropInfos[j + 1];
					airDropInfos[j + 1] = saveData;
				}
			}
		}
	}

	/// <summary>
	/// The timing chain works from distances. The crate is released when the plane, starting at
	/// airplaneStartTime, has covered the straight distance to the point above the landing spot.
	/// Example: 1120 units at speed 56 is 20 s, and the 100-unit fall at speed 10 adds 10 s before
	/// the items appear.
	/// </summary>
	private void AddAirDropInfo( int index ) {
		AirDropInfo airDropInfo = new AirDropInfo();
		airDropInfo.airplaneStartPoint = mapCenterPoint + MyRandom.BetweenTwoCubesRandomPoint2D( 2000f , 2000f );//起始點
		airDropInfo.airplaneStartPoint.y = 100f;
		// The plane starts 0 to 29 seconds before the step's safe-area start time.
		airDropInfo.airplaneStartTime = poisonGas.safeAreaStartTimeOfStep[index] - Random.Range( 0 , 30 );
		// The search radius is sizeOfStep × 100; for example, a size of 3 gives 300 units.
		airDropInfo.itemsCreateStartPoint = FindAirDropPoint( poisonGas.targetPositionOfStep[index] , poisonGas.sizeOfStep[index] * 200f * 0.5f );
		airDropInfo.airDropObjAndSignStartPoint = airDropInfo.itemsCreateStartPoint;
		airDropInfo.airDropObjAndSignStartPoint.y += 100f;
		airDropInfo.airDropObjAndSignStartTime = airDropInfo.airplaneStartTime + ( airDropInfo.airDropObjAndSignStartPoint - airDropInfo.airplaneStartPoint ).magnitude / airplaneMoveSpeed;
		airDropInfo.itemsCreateStartTime = airDropInfo.airDropObjAndSignStartTime + ( airDropInfo.itemsCreateStartPoint - airDropInfo.airDropObjAndSignStartPoint ).magnitude / fallSpeed;
		// The end point lies 6000 units along the line through the point above the landing spot,
		// so the plane flies past the drop.
		airDropInfo.airplaneEndPoint = airDropInfo.airplaneStartPoint + ( airDropInfo.airDropObjAndSignStartPoint - airDropInfo.airplaneStartPoint ).normalized * 6000f;
		airDropInfo.airplaneMoveSpeed = airplaneMoveSpeed;
		airDropInfo.airDropFallSpeed = fallSpeed;
		//股票物件
		int total = Random.Range( 6 , 10 );
		airDropInfo.gameItemList = new List<GameItem>();
		for( int i = 0; i < total; i++ ) {
			GameItem gameItem = weaponsAndItemsDepot.GetRandomAirDropEquipmentVirtualItems( airDropInfo.itemsCreateStartPoint + MyRandom.BetweenTwoSpheresRandomPoint2D( 2.5f , 20f ) + Vector3.up * 0.5f , Quaternion.identity ).GetComponent<GameItem>();
			gameItem.Initialized( gameCamera );
			// Stays hidden until AirDrop calls OpenGameObject at itemsCreateStartTime.
			gameItem.CloseGameObject();
			createManager.LoginItem( gameItem );
			airDropInfo.gameItemList.Add( gameItem );
		}

		//股票物件-------------------------------------------
		total = Random.Range( 3 , 7 );
		for( int i = 0; i < total; i++ ) {
			GameItem gameItem = weaponsAndItemsDepot.GetRandomMedicalVirtualItems( airDropInfo.itemsCreateStartPoint + MyRandom.BetweenTwoSpheresRandomPoint2D( 2.5f , 20f ) + Vector3.up * 0.5f , Quaternion.identity ).GetComponent<GameItem>();
			gameItem.Initialized( gameCamera );
			gameItem.CloseGameObject();
			createManager.LoginItem( gameItem );
			airDropInfo.gameItemList.Add( gameItem );
		}

		//股票物件-------------------------------------------
		total = Random.Range( 3 , 7 );
		for( int i = 0; i < total; i++ ) {
			GameItem gameItem = weaponsAndItemsDepot.GetRandomWeaponVirtualItems( airDropInfo.itemsCreateStartPoint + MyRandom.BetweenTwoSpheresRandomPoint2D( 2.5f , 20f ) + Vector3.up * 0.5f , Quaternion.identity ).GetComponent<GameItem>();
			gameItem.Initialized( gameCamera );
			gameItem.CloseGameObject();
			createManager.LoginItem( gameItem );
			airDropInfo.gameItemList.Add( gameItem );
		}

		//股票汽車-------------------------------------------
		total = Random.Range( 1 , 3 );
		airDropInfo.carList = new List<Car>();
		for( int i = 0; i < total; i++ ) {
			Car car = createManager.InstantiateAirDropRandomCar( airDropInfo.itemsCreateStartPoint + MyRandom.BetweenTwoSpheresRandomPoint2D( 2.5f , 20f ) + Vector3.up * 0.1f );
			// Stays asleep until AirDrop calls Active.
			car.Sleep();
			airDropInfo.carList.Add( car );
		}

		airDropInfos.Add( airDropInfo );
	}

	/// <summary>
	/// Rejection sampling inside the step's circle. The first point that falls within any zone is
	/// returned with that zone's height. After 201 failed tries, the last point is returned with
	/// its y unchanged.
	/// </summary>
	private Vector3 FindAirDropPoint( Vector3 centerPoint , float radius ) {
		//檢查在哪個安全區內
		bool getPoint = false;
		int whileIndex = 0;
		while( !getPoint ) {
			Vector3 point = centerPoint + MyRandom.BetweenTwoSpheresRandomPoint2D( 0f , radius );
			for( int i = 0; i < airDropZones.Length; i++ ) {
				if( !IsOutRange( point , airDropZones[i] ) ) {
					getPoint = true;
					point.y = airDropZones[i].height;
					return point;
				}
			}
			whileIndex++;
			if( whileIndex > 200 ) {
				return point;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Checks x and z only, inclusive at both ends; rangeX and rangeZ hold the minimum in x and the
	/// maximum in y.
	/// </summary>
	private bool IsOutRange( Vector3 position , AirDropZone airDropZone ) {
		if( position.x < airDropZone.rangeX.x || position.x > airDropZone.rangeX.y ) {
			return true;
		}
		if( position.z < airDropZone.rangeZ.x || position.z > airDropZone.rangeZ.y ) {
			return true;
		}
		return false;
	}

}
