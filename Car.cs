/*
 * Runs one networked vehicle from spawn to wreck: it registers with scene systems, tracks health
 * from hits, burning and poison gas, seats and unseats humans, and destroys itself on every
 * client. Damage is judged by the owning client. A non-owner judges instead when the driver's
 * Human has selfJudgmentDamage false and the local client is the attacker (for hits) or the master
 * client (for burning and gas). The judging client subtracts the damage, sends an RPC so the other
 * clients subtract the same amount, and on reaching zero calls DestroyCar, which runs BeDestroy
 * locally and remotely. Boarding and leaving go through the master client. A self-rescheduling
 * CheckVisible loop switches the driving, suspension and UI parts on and off, and Sleep and Active
 * pause and resume these timed loops.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Car : Photon.PunBehaviour {
	[SerializeField]
	private CarType carType;
	[SerializeField]
	private CarStatus carStatus;
	/// <summary>
	/// Set by Initialized from the caller, or by Initialized_CaptureMode to the photon view ID.
	/// </summary>
	public int id;
	public int teamID;

	private CarUIs carUIs;
	private Rigidbody myRig;
	private bool canControl;
	private bool isFreezeRig;

	public Transform carCore;

	[SerializeField]
	private GameObject ignitionPoint_Prefab;
	[SerializeField]
	private Transform ignitionPoint;

	[SerializeField]
	public ObscuredInt maxHp;
	[SerializeField]
	public ObscuredInt nowHp;
	[SerializeField]
	private int hitRate;
	[SerializeField]
	private CarFireControlSystem fireControlSystem;
	[SerializeField]
	private CarRigidbodyIsKinematicControl carRigidbodyIsKinematicControl;
	private SimpleCarController simpleCarController;
	private EasySuspension easySuspension;
	public Transform checkFrontPoint;
	/// <summary>
	/// Once true, every damage entry point returns early and BeDestroy does nothing more; it is set
	/// only in BeDestroy and in the wreck branch of SyncCarData_Reply.
	/// </summary>
	public bool beDestroy;
	private CarAudio carAudio;
	[SerializeField]
	private PersonSpeak personSpeak;
	private Transform gameCamera;
	public bool hasDriver;

	/// <summary>
	/// Index 0 is the driver seat: GetOnCar and GetOffCar switch hasDriver and the engine only for
	/// seat 0, and the non-owner damage judge checks seat 0's human.
	/// </summary>
	public CarSeatAndTurret[] carSeatAndTurrets;

	private bool isEnterPoisionGas;
	private PoisonGas poisonGas;

	[HideInInspector]
	public NetworkCar networkCar;
	private SycObj mySycObj;
	private bool isSleeping;
	[SerializeField]
	private GameObject node;

	private ItemDescription itemDescription;

	private GameAnomalyStatisticsSystem gameAnomalyStatisticsSystem;

	[SerializeField]
	private AreaDamage areaDamage;

	//play turbo
	public CarTurbo carTurbo;
	//play jump
	public CarJump carJump;

	//motorbike
	public Motorbike motorbike;

	//定位系統Size
	public float aimLockSize;

	/// <summary>
	/// visible decides whether damage numbers pop up; lastVisible is the state last applied to the
	/// components, so CheckVisible acts only when the two differ.
	/// </summary>
	private bool visible = true;
	private bool lastVisible = true;

	private bool isMine;
	public bool IsMine{
		get{ return isMine; }
		set{ isMine = value; }
	}

	/// <summary>
	/// Position saved by the previous UnityLateUpdate; GetVelocityAndDirection and IsMoving measure
	/// movement against it.
	/// </summary>
	private Vector3 lastPosition;
	private CarPlayerControl carPlayerControl;

	void Awake ()
	{
		carAudio = GetComponent<CarAudio>();
		personSpeak = GetComponent<PersonSpeak>();

		myRig = GetComponent<Rigidbody>();

		// Objects tagged GameCamera and UpdateSystem must already exist, or the chained
		// GetComponent calls throw.
		gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>().transform;
		GameObject.FindWithTag("UpdateSystem").GetComponent<UpdateSystem>().LoginCar(this);

		simpleCarController = GetComponent<SimpleCarController>();
		easySuspension = GetComponent<EasySuspension>();

		networkCar = GetComponent<NetworkCar>();

		itemDescription = GetComponent<ItemDescription>();
		itemDescription.Initialized(carType);

		IsMine = photonView.isMine;

		//Visible
		Invoke("CheckVisible", 1.0f);

		if(GameManager.gameState == GameState.Playing){
			if(GameManager.gameMode == GameMode.BattleRoyaleMode || GameManager.gameMode == GameMode.BattlefieldMode){
				poisonGas = GameObject.FindWithTag("PoisonGas").GetComponent<PoisonGas>();
				
				// The random start between 0.11 and 1.01 s staggers the first of the 1 s gas
				// checks across cars.
				InvokeRepeating("CheckIsEnterPoisonGas", Random.Range(0.11f, 1.01f), 1.0f);
			}

			gameAnomalyStatisticsSystem = GameObject.FindWithTag("GameAnomalyStatisticsSystem").GetComponent<GameAnomalyStatisticsSystem>();

			// The owner initialises at once; the other clients ask the owner for the current
			// position, HP, occupants and wreck state, and initialise in SyncCarData_Reply.
			if(GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode){
				if(photonView.isMine){
					Initialized_CaptureMode();
				}
				else{
					photonView.RPC("SyncCarData_Request", photonView.owner);
				}
			}
		}

		// Runs every 2 s until BeDestroy cancels it.
		InvokeRepeating("CheckHeight", Random.Range(0.11f, 2.01f), 2.0f);
	}

	public void Initialized(int _id){
		id = _id;

		carUIs = GetComponent<CarUIs>();
		// The HP bar starts at nowHp/maxHp rather than full.
		carUIs.InstantiateHpUI(1.0f/(int)maxHp*(int)nowHp);

		mySycObj = GameObject.FindWithTag("SycManager").GetComponent<SycManager>().Login(this);
		mySycObj.transform.position = transform.position;
		// Parenting makes the sync object follow the car.
		mySycObj.transform.parent = transform;
	}

	void Initialized_CaptureMode(){
		id = photonView.viewID;

		carUIs = GetComponent<CarUIs>();
		carUIs.InstantiateHpUI(1.0f/(int)maxHp*(int)nowHp);

		mySycObj = GameObject.FindWithTag("SycManager").GetComponent<SycManager>().Login(this);
		mySycObj.transform.position = transform.position;
		mySycObj.transform.parent = transform;
	}

	//CaptureMode
	[PunRPC]
	void SyncCarData_Request(PhotonMessageInfo info){
		// Builds one entry per seat joined by "/", holding the occupant's view ID or nothing;
		// three seats with only seat 1 held by view 1001 give "/1001/".
		string seats = string.Empty;
		for(int i = 0; i < carSeatAndTurrets.Length; i++)
		{
			if(carSeatAndTurrets[i].human != null)
			{
				seats += carSeatAndTurrets[i].human.photonView.viewID;
			}

			if(i != carSeatAndTurrets.Length -1 ){
				seats += "/";
			}
		}

		// The reply goes only to the client that asked.
		photonView.RPC("SyncCarData_Reply", info.sender, transform.position, transform.rotation, seats, beDestroy, (int)nowHp);
	}

	//CaptureMode
	[PunRPC]
	void SyncCarData_Reply(Vector3 position, Quaternion rotation, string seatsPlayerViewIDString, bool _beDestroy, int _nowHp){
		transform.position = position;
		transform.rotation = rotation;
		nowHp = _nowHp;

		// Runs after the received pose is applied, so the sync object logs in at that pose and
		// carUIs exists before the wreck branch recycles it.
		Initialized_CaptureMode();

		mySycObj.Sync_Car(transform.position, transform.rotation, Vector3.zero);

		// The wreck branch repeats BeDestroy's teardown without explosion, area damage, scoring or
		// seat eviction, and still removes the object after 10 s.
		if(_beDestroy){
			myRig.isKinematic = false;

			GameObject go = Instantiate(ignitionPoint_Prefab, ignitionPoint.position, Quaternion.identity);
			go.transform.parent = ignitionPoint;

			beDestroy = true;
			simpleCarController.BeDestroy();

			if((bool)fireControlSystem){
				fireControlSystem.BeDestroy();
			}

			GameObject.FindWithTag("SycManager").GetComponent<SycManager>().Logout(mySycObj);

			Destroy(carCore.gameObject);

			itemDescription.DestroyUI();
			carUIs.RecycleHpUI();

			Invoke("DestroyObj", 10.0f);
		}
		else{
			string[] seats = seatsPlayerViewIDString.Split('/');
			for(int i = 0; i < seats.Length; i++){
				// Splitting "/1001/" gives "", "1001" and "", so only seat 1 is filled; the array
				// index is the seat index.
				if(seats[i] != string.Empty){
					PhotonView.Find(int.Parse(seats[i])).GetComponent<Human>().GetOnCar_CaptureMode(i, photonView.viewID);
				}
			}
		}
	}

	/// <summary>
	/// Pauses a car: driving, suspension, UI, wheels and the visibility loop stop, and in gas modes
	/// the gas check stops too.
	/// </summary>
	public void Sleep(){
		isSleeping = true;
		// Setting lastVisible false makes the first CheckVisible after Active turn the components
		// back on if the car is on screen.
		lastVisible = false;
		
		simpleCarController.enabled = false;
		easySuspension.enabled = false;

		carUIs.Hide();

		easySuspension.CloseWheel();
		node.SetActive(false);

		CancelInvoke("CheckVisible");

		//determine poisonGas
		if(GameManager.gameMode == GameMode.BattleRoyaleMode || GameManager.gameMode == GameMode.BattlefieldMode){
			CancelInvoke("CheckIsEnterPoisonGas");
		}
	}

	public void Active(){
		isSleeping = false;
		node.SetActive(true);

		// Active only restarts the loops; the components come back through that CheckVisible call.
		Invoke("CheckVisible", 1.0f);

		//determine poisonGas
		if(GameManager.gameMode == GameMode.BattleRoyaleMode || GameManager.gameMode == GameMode.BattlefieldMode){
			InvokeRepeating("CheckIsEnterPoisonGas", Random.Range(0.11f, 1.01f), 1.0f);
		}
	}

	void CheckVisible(){
		visible = GameCommonlyMethod.CheckVisible(transform);

		if(lastVisible != visible){
			lastVisible = visible;
			if(lastVisible){
				simpleCarController.enabled = true;
				easySuspension.enabled = true;

				if((bool)carUIs){
					carUIs.Show();
				}

				easySuspension.OpenWheel();
			}
			else{
				simpleCarController.enabled = false;
				easySuspension.enabled = false;

				if((bool)carUIs){
					carUIs.Hide();
				}

				easySuspension.CloseWheel();
			}
		}

		// The next check waits floor(distance/100)+0.1 s, so a car 50 units from the camera is
		// rechecked after 0.1 s and one 250 units away after 2.1 s.
		Invoke("CheckVisible", Mathf.FloorToInt((gameCamera.position-transform.position).magnitude/100) + 0.1f);
	}

	/// <summary>
	/// Saves this frame's position, so GetVelocityAndDirection on the next frame measures one frame
	/// of movement.
	/// </summary>
	public void UnityLateUpdate(){

		lastPosition = transform.position;
		carStatus.UnityUpdate();
	}

	public VelocityAndDirection GetVelocityAndDirection(){
		// Speed is distance since lastPosition divided by Time.deltaTime; 0.5 units in 0.02 s
		// gives 25 units/s. No movement gives a zero direction.
		return new VelocityAndDirection(((transform.position-lastPosition).magnitude)*(1.0f/Time.deltaTime), (transform.position-lastPosition).normalized);
	}

	public bool IsMoving(){
		// A squared threshold of 0.0001 means movement under 0.01 units counts as standing still.
		if((lastPosition - transform.position).sqrMagnitude < 0.0001f){
			return false;
		}
		return true;
	}

	public void ActivePlayerControl(){
		gameObject.tag = "Player";

		// Random.Range with ints excludes the upper bound, so the idle voice line comes every 30
		// to 59 s; Soliloquize reschedules itself the same way.
		Invoke("Soliloquize", Random.Range(30, 60));
	}

	public void BeHit(int damage, string attackerID, bool isCrit, Vector3 direction){
		if(beDestroy){
			return;
		}

		if(photonView.isMine){
			// Clamping at 0 keeps the nowHp == 0 test below exact.
			nowHp -= damage;
			if(nowHp<0){
				nowHp = 0;
			}
			carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));

			// The Vector2 offset is used as x and z around the car, one unit above it, so numbers
			// don't stack.
			Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
			if(visible){
				if(!isCrit){
					GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
				}
				else{
					GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
				}
			}

			// The other clients apply the same damage in RPCBeHit.
			photonView.RPC("RPCBeHit", PhotonTargets.Others, damage, attackerID, isCrit, direction);
			if(nowHp == 0){
				DestroyCar(attackerID);
			}
		}
		else{
			// A non-owner judges the hit only when there is a driver with selfJudgmentDamage false
			// and this client is the attacker.
			if(carSeatAndTurrets[0].human != null && !carSeatAndTurrets[0].human.selfJudgmentDamage && attackerID == PlayerInformation.GetPlayerNetworkID()){
				nowHp -= damage;
				if(nowHp<0){
					nowHp = 0;
				}
				carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));

				Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
				if(visible){
					if(!isCrit){
						GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
					}
					else{
						GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
					}
				}

				photonView.RPC("RPCBeHit", PhotonTargets.Others, damage, attackerID, isCrit, direction);
				if(nowHp == 0){
					DestroyCar(attackerID);
				}
			}
		}
	}

	[PunRPC]
	public void RPCBeHit(int damage, string attackerID, bool isCrit, Vector3 direction){
		if(beDestroy){
			return;
		}

		// Damage arriving while HP is already 0 during play is reported to the master client with
		// code 1.
		if(GameManager.gameState == GameState.Playing && nowHp <= 0){
			gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 1);
		}

		nowHp -= damage;
		if(nowHp<0){
			nowHp = 0;
		}

		// carUIs is null until Initialized or Initialized_CaptureMode has run.
		if((bool)carUIs){
			carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));
		}

		Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
		if(visible){
			if(!isCrit){
				GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
			}
			else{
				GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y), direction);
			}
		}
	}

	public void Drowned(){
		if(beDestroy){
			return;
		}

		GamePool.sprayOfWaterPool.Spawn(transform.position, Quaternion.Euler(new Vector3(270.0f,0.0f,0.0f))).GetComponent<ParticleControl>().Active();
		carAudio.PlayFellIntoWater();
		carAudio.Invoke("PlayBubbling", 0.5f);

		// Passes "-1" as the attacker ID, so no local kill counter is raised.
		myRig.drag = 2.0f;

		DestroyCar("-1");
	}

	void CheckIsEnterPoisonGas(){
		bool isJudge = photonView.isMine || (carSeatAndTurrets[0].human != null && !carSeatAndTurrets[0].human.selfJudgmentDamage && PhotonNetwork.isMasterClient);
		if(!isJudge){
			return;
		}

		Vector3 flatPosition = new Vector3(transform.position.x, 0.0f, transform.position.z);
		Vector3 flatGasCenter = new Vector3(poisonGas.transform.position.x, 0.0f, poisonGas.transform.position.z);
		// Only horizontal distance counts; the gas-free radius is 100*GetNowSize(), so at size 0.5
		// a car 60 units from the centre takes gas damage.
		if((flatPosition - flatGasCenter).magnitude < 100.0f*poisonGas.GetNowSize()){
			ExitPoisonGas();
		}
		else{
			EnterPoisonGas();
		}
	}

	void EnterPoisonGas(){
		// The flag makes EnterPoisonGas and ExitPoisonGas act only on a change of state, and the
		// IsInvoking test stops a second damage loop.
		if(GameManager.gameState == GameState.Playing && !isEnterPoisionGas){
			isEnterPoisionGas = true;
			if(!IsInvoking("PoisonGas")){
				InvokeRepeating("PoisonGas", 1.0f, 1.0f);
			}
		}
	}

	void ExitPoisonGas(){
		if(GameManager.gameState == GameState.Playing && isEnterPoisionGas){
			isEnterPoisionGas = false;
			CancelInvoke("PoisonGas");
		}
	}

	void PoisonGas(){
		if(beDestroy){
			return;
		}

		bool isJudge = photonView.isMine || (carSeatAndTurrets[0].human != null && !carSeatAndTurrets[0].human.selfJudgmentDamage && PhotonNetwork.isMasterClient);
		if(!isJudge){
			return;
		}

		// Damage per tick is maxHp times the step fraction, at least 1: maxHp 500 at 0.02 gives
		// 10, and at 0.0005 it rounds to 0 and becomes 1.
		int poisonDamage = Mathf.RoundToInt((int)maxHp * poisonGas.GetNowStepDamage());
		if(poisonDamage == 0){
			poisonDamage = 1;
		}

		nowHp -= poisonDamage;
		if(nowHp<0){
			nowHp = 0;
		}

		carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));

		if(visible){
			Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
			GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y));
		}

		// The other clients subtract the same amount in RPCPoisonGas.
		photonView.RPC("RPCPoisonGas", PhotonTargets.Others, poisonDamage);
		if(nowHp == 0){
			DestroyCar("-1");
		}
	}

	[PunRPC]
	public void RPCPoisonGas(int poisonDamage){
		if(beDestroy){
			return;
		}

		if(GameManager.gameState == GameState.Playing && nowHp <= 0){
			gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 1);
		}

		nowHp -= poisonDamage;
		if(nowHp<0){
			nowHp = 0;
		}

		carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));

		if(visible){
			Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
			GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y));
		}
	}

	void AllHumansGetOffCar(){
		for(int i = 0; i < carSeatAndTurrets.Length; i++)
		{
			if(carSeatAndTurrets[i].human != null){
				carSeatAndTurrets[i].human.ForceGetOffCar();
			}
		}
	}

	void Explosion(string attackerID){
		myRig.isKinematic = false;

		// Unparented before activation so the area damage stays where the car blew up.
		areaDamage.transform.parent = null;
		areaDamage.Active(attackerID, "-1", -1, DeathCauses.Explosion, 30, 100, 0,0,0,0,0);
		areaDamage.gameObject.SetActive(true);

		GameObject go = Instantiate(ignitionPoint_Prefab, ignitionPoint.position, Quaternion.identity);
		go.transform.parent = ignitionPoint;

		carAudio.PlayExplosion();
	}

	public void AddExplosionForce(Vector3 explosionPosition, float explosionRadius, float force){

		// Only the owner applies forces; kinematic is turned off first so the impulse takes
		// effect.
		if(IsMine){
			myRig.isKinematic = false;
			myRig.AddExplosionForce(force, explosionPosition, explosionRadius, 1, ForceMode.Impulse);

			//修正...grounded會有時候卡住
			myRig.velocity+=Vector3.up*2;

			carRigidbodyIsKinematicControl.ReopenCheckVelocity();
		}
	}

	/// <summary>
	/// Runs BeDestroy here and on the other clients; the guard means repeated calls send one RPC,
	/// and BeDestroy's own guard absorbs duplicates.
	/// </summary>
	public void DestroyCar(string attackerID){
		if(!beDestroy){
			BeDestroy(attackerID);
			photonView.RPC("BeDestroy", PhotonTargets.Others, attackerID);
		}
	}

	[PunRPC]
	void BeDestroy(string attackerID){
		if(!beDestroy){
			beDestroy = true;
			// Stops CheckHeight so a falling wreck cannot start Drowned again.
			CancelInvoke("CheckHeight");

			if(attackerID == PlayerInformation.GetPlayerNetworkID()){
				// The ref local lets the increment change the GameManager's stored data and not a
				// copy.
				ref GamePlayerDatas myGamePlayerDatas = ref GameObject.FindWithTag("GameManager").GetComponent<GameManager>().myGamePlayerDatas;
				++myGamePlayerDatas.destroyCars;
			}

			// Occupants are removed before the explosion and before carCore is destroyed.
			AllHumansGetOffCar();
			Explosion(attackerID);

			simpleCarController.BeDestroy();
			if((bool)fireControlSystem){
				fireControlSystem.BeDestroy();
			}
			
			GameObject.FindWithTag("SycManager").GetComponent<SycManager>().Logout(mySycObj);

			Destroy(carCore.gameObject);

			itemDescription.DestroyUI();
			if((bool)carUIs){
				carUIs.RecycleHpUI();
			}

			Invoke("DestroyObj", 10.0f);

			//as battle field mode's value
			if(GameManager.gameMode == GameMode.BattlefieldMode){
				// Each client records the 80 points for the attacker, but only the attacker's
				// client shows the broadcast.
				GameObject.FindWithTag("PlayerBattleDataSystem").GetComponent<PlayerBattleDataSystem>().SetPlayerScore(attackerID, 80);

				if(attackerID == PlayerInformation.GetPlayerNetworkID()){
					GameObject.FindWithTag("ScoreBroadcastSystem").GetComponent<ScoreBroadcastSystem>().AddNewBroadcastMessage(ScoreType.DestroyVehicle, 80);
				}
			}
		}
	}
		
	void DestroyObj(){
		// In networked modes only the owner calls PhotonNetwork.Destroy, which removes the car for
		// every client; in other modes each client destroys its own copy.
		if(GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode){
			if(photonView.isMine){
				PhotonNetwork.Destroy(gameObject);
			}
		}
		else{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Removes the car at once without the 10 s delay; carUIs must already be set.
	/// </summary>
	public void ForceDestroyObj(){
		carUIs.RecycleHpUI();

		if(GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode){
			if(photonView.isMine){
				PhotonNetwork.Destroy(gameObject);
			}
		}
		else{
			Destroy(gameObject);
		}
	}

	void Soliloquize(){
		personSpeak.PlayNormal();
		Invoke("Soliloquize", Random.Range(30, 60));
	}

	void CheckHeight(){
		// Owner only; Drowned then goes through DestroyCar, so the other clients follow.
		if(transform.position.y <= -100.0f && photonView.isMine){
			Drowned();
		}
	}

	public bool IsEnemyInCar(string myArmyGroupID){
		for(int i = 0; i < carSeatAndTurrets.Length; i++)
		{
			if(!carSeatAndTurrets[i].isEmpty && carSeatAndTurrets[i].human.armyGroupID != myArmyGroupID){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first empty seat index or -1, so the driver seat is filled first.
	/// </summary>
	public int HasEnptySeat(){
		for(int i = 0; i < carSeatAndTurrets.Length; i++)
		{
			
			if(carSeatAndTurrets[i].isEmpty)
			{
				return i;
			}
		}
		return -1;
	}

	public CarSeatAndTurret GetCarSeatAndTurret(int seatIndex){
		return carSeatAndTurrets[seatIndex];
	}

	/// <summary>
	/// Tries each seat once, starting at the current seat and wrapping round (with 4 seats from
	/// seat 2: 2, 3, 0, 1), and returns the first get-off point whose line from its seat hits
	/// nothing on layer mask 2049; otherwise the current seat's turret position.
	/// </summary>
	public Vector3 FindGetOffCarPoint(int _nowSeatIndex){
		int findGetOffPointSeatIndex = _nowSeatIndex;
		for(int i = carSeatAndTurrets.Length; i > 0; i--){
			if(findGetOffPointSeatIndex >= carSeatAndTurrets.Length){
				findGetOffPointSeatIndex = 0;
			}
			if(!Physics.Raycast(carSeatAndTurrets[findGetOffPointSeatIndex].seat.position, (carSeatAndTurrets[findGetOffPointSeatIndex].getOffPoint.position - carSeatAndTurrets[findGetOffPointSeatIndex].seat.position), (carSeatAndTurrets[findGetOffPointSeatIndex].getOffPoint.position - carSeatAndTurrets[findGetOffPointSeatIndex].seat.position).magnitude, 2049)){
				return carSeatAndTurrets[findGetOffPointSeatIndex].getOffPoint.position;
			}
			findGetOffPointSeatIndex++;
		}
		return carSeatAndTurrets[_nowSeatIndex].turret.position;
	}

	public void GetOnCar(int seatNum, Human human){
		// Boarding wakes a sleeping car so its loops run again.
		if(isSleeping){
			Active();
		}
		carSeatAndTurrets[seatNum].isEmpty = false;
		carSeatAndTurrets[seatNum].human = human;
		// A driver sets hasDriver, picks the kinematic control call by whether the human is local,
		// starts the engine sounds and shows the motorbike rider.
		if(seatNum == 0){
			hasDriver = true;
			if(human.isMine){
				GetComponent<CarRigidbodyIsKinematicControl>().DriverGetOn();
			}
			else{
				GetComponent<CarRigidbodyIsKinematicControl>().DriverGetOn_NoMine();
			}
			carAudio.PlayEngineStart();
			carAudio.PlayEngineSound();
			
			if(motorbike != null){
				motorbike.fakeHumanGO.SetActive(true);
			}
		}
	}

	public void GetOffCar(int seatNum){
		carSeatAndTurrets[seatNum].isEmpty = true;
		carSeatAndTurrets[seatNum].human = null;
		
		if(seatNum == 0){
			hasDriver = false;
			// Only the owner calls DriverGetOff, while every client stops the engine sound.
			if(photonView.isMine){
				GetComponent<CarRigidbodyIsKinematicControl>().DriverGetOff();
			}
			carAudio.StopEngineSound();
			
			if(motorbike != null){
				motorbike.fakeHumanGO.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Adds a fresh CarPlayerControl; DriverOffLine removes it and zeroes the drive input so the
	/// car does not keep its last input.
	/// </summary>
	public void DriverOnLine(bool isMine){
		carPlayerControl = gameObject.AddComponent<CarPlayerControl>();
		carPlayerControl.Initialized(isMine);
	}

	public void DriverOffLine(){
		if((bool)carPlayerControl){
			Destroy(carPlayerControl);
		}
		simpleCarController.Drive(0, 0);
	}

	/// <summary>
	/// The master client's seat array decides which seat a request gets, so non-masters send an RPC
	/// and the master handles it directly.
	/// </summary>
	public void GetOnCar_Request(int myHumanViewID){
		if(!PhotonNetwork.isMasterClient){
			photonView.RPC("GetOnCar_RequestToMasterClient", PhotonTargets.MasterClient, myHumanViewID);
		}
		else{
			GetOnCar_RequestToMasterClient(myHumanViewID);
		}
	}

	[PunRPC]
	public void GetOnCar_RequestToMasterClient(int senderHumanViewID){
		// Wrecked or full cars, unknown view IDs and views without a Human are ignored with no
		// reply.
		if(beDestroy){
			return;
		}

		//no empty seat
		int seat = HasEnptySeat();
		if(seat == -1){
			return;
		}

		PhotonView senderView = PhotonView.Find(senderHumanViewID);
		if(senderView == null){
			return;
		}

		Human senderHuman = senderView.GetComponent<Human>();
		if(senderHuman == null){
			return;
		}

		senderHuman.GetOnCar(seat, photonView.viewID);
	}

	public void GetOffCar_Request(int seatNum, int myHumanViewID){
		if(!PhotonNetwork.isMasterClient){
			photonView.RPC("GetOffCar_RequestToMasterClient", PhotonTargets.MasterClient, seatNum, myHumanViewID);
		}
		else{
			GetOffCar_RequestToMasterClient(seatNum, myHumanViewID);
		}
	}

	[PunRPC]
	public void GetOffCar_RequestToMasterClient(int seatNum, int senderHumanViewID){
		// The seat index comes from another client, so it is range-checked before use.
		if(seatNum < 0 || seatNum >= carSeatAndTurrets.Length){
			return;
		}

		PhotonView senderView = PhotonView.Find(senderHumanViewID);
		if(senderView == null){
			return;
		}

		Human senderHuman = senderView.GetComponent<Human>();
		if(senderHuman == null){
			return;
		}

		senderHuman.GetOffCar(seatNum, photonView.viewID);
	}

	/// <summary>
	/// Turbo lasts 1 s on this client; the other clients play the effect for 1 s through
	/// RPCUseTurbo.
	/// </summary>
	public void UseTurbo()
	{
		simpleCarController.StartTurbo();

		Invoke("StopTurbo", 1.0f);
		photonView.RPC("RPCUseTurbo", PhotonTargets.Others);
	}

	[PunRPC]
	void RPCUseTurbo()
	{
		carTurbo.UseTurbo();
		simpleCarController.turboEffect.Play();
		Invoke("StopTurbo2", 1.0f);
	}
	
	void StopTurbo()
	{
		simpleCarController.StopTurbo();
	}

	void StopTurbo2()
	{
		simpleCarController.turboEffect.Stop();
	}

	public void Jump()
	{

		// The impulse is 23 times the mass along the car's up axis, so the speed change is 23
		// units/s whatever the mass.
		myRig.AddForce(transform.up * myRig.mass * 23, ForceMode.Impulse);
		photonView.RPC("RPCJump", PhotonTargets.Others);
	}


	[PunRPC]
	void RPCJump()
	{
		carJump.Jump();
	}
	/// <summary>
	/// Hands the burn to carStatus; ignored once the car is destroyed.
	/// </summary>
	public void Burn(int burnDamage, string attackerID){
		if(beDestroy){
			return;
		}

		carStatus.Burn(burnDamage, attackerID);
	}

	public void BeBurn(int burnDamage, string attackerID){
		if(beDestroy){
			return;
		}

		// Same flow as BeHit, except that a non-owner judges only as master client, not as
		// attacker.
		if(photonView.isMine){
			nowHp -= burnDamage;
			if(nowHp<0){
				nowHp = 0;
			}
			
			carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));
			
			if(visible){
				Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
				GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y));
			}
			
			photonView.RPC("RPCBeBurn", PhotonTargets.Others, burnDamage);
			if(nowHp == 0){
				DestroyCar(attackerID);
			}
		}
		else{
			if(carSeatAndTurrets[0].human != null && !carSeatAndTurrets[0].human.selfJudgmentDamage && PhotonNetwork.isMasterClient){
				nowHp -= burnDamage;
				if(nowHp<0){
					nowHp = 0;
				}
				
				carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));
				
				if(visible){
					Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
					GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y));
				}
				
				photonView.RPC("RPCBeBurn", PhotonTargets.Others, burnDamage);
				if(nowHp == 0){
					DestroyCar(attackerID);
				}
			}
		}
	}

	[PunRPC]
	void RPCBeBurn(int burnDamage){
		if(beDestroy){
			return;
		}

		// As in RPCBeHit, damage arriving at 0 HP during play is reported as an anomaly.
		if(GameManager.gameState == GameState.Playing && nowHp <= 0){
			gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 1);
		}

		nowHp -= burnDamage;
		if(nowHp<0){
			nowHp = 0;
		}

		if((bool)carUIs){
			carUIs.SetHpPercent((1.0f/(int)maxHp*(int)nowHp));
		}

		if(visible){
			Vector3 randomOffset = UnityEngine.Random.insideUnitCircle;
			GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randomOffset.x, transform.position.y+1, transform.position.z + randomOffset.y));
		}
	}
}
