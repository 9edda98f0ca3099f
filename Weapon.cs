/*
 * Drives one equipped weapon: firing, ammunition bookkeeping, reloading, grenade throwing and a
 * periodic check of its own stat values. Initialize must run first, because it sets the owning
 * human that the firing, reload and audio paths read. Local input goes through Fire or Throw into
 * Shot. Shot checks for an active reload and the shot interval, spawns pooled bullets or rockets,
 * then decrements the counts. It then lets CheckAmmunitionQuantity refresh the backpack and UI and
 * either reload or drop the weapon. RPCFire and RPCThrow replay another client's shot or throw
 * without the readiness check, and timed reloads finish in Reloaded.
 */
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Weapon : MonoBehaviour
{
	[SerializeField]
	public GameItemName gameItemName;
	public int range;
	[SerializeField]
	private float accuracy;
	public int hitRatePercent;
	public int ammunitionQuantityPerBandolier;
	[SerializeField]
	private ObscuredFloat shotInterval;
	[SerializeField]
	private ObscuredFloat reloadingTime;
	[SerializeField]
	private ObscuredInt damage;
	[SerializeField]
	private DeathCauses deathCauses;
	public Transform firePoint;
	public MeshRenderer[] myMeshRenderers;
	private int ammunitionQuantity;
	public bool reloading;
	private bool beDestroy;
	private bool beLock;
	private Human human;
	public bool test;
	private WeaponAudio weaponAudio;
	private GameManager gameManager;
	/// <summary>
	/// Plain copies of the obscured values, taken in Awake; IC compares the live obscured values
	/// against them.
	/// </summary>
	private float shotInterval_Contrast;
	private float reloadingTime_Contrast;
	private int damage_Contrast;
	[SerializeField]
	private GameObject grenadePrefab;
	[SerializeField]
	private FireEffect fireEffect;
	[SerializeField]
	private Transform bulletShellPoint;
	/// <summary>
	/// Total rounds owned, loaded ones included; bandolierAmmunitionQuantity is the loaded part,
	/// capped at ammunitionQuantityPerBandolier whenever Initialize or Reloaded sets it.
	/// </summary>
	public ObscuredInt ownAmmunitionQuantity;
	public ObscuredInt bandolierAmmunitionQuantity;
	/// <summary>
	/// Set once a cheat is reported, so OnCheaterDetected and IC report at most once.
	/// </summary>
	private bool ic;
	/// <summary>
	/// Starts at -99 so the first CheckIsReady passes at once for any shotInterval below 99
	/// seconds.
	/// </summary>
	private float lastShotTime;
	private Car targetCar;
	/// <summary>
	/// Backpack slot of the latest shot or throw; CheckAmmunitionQuantity and Reloaded use it to
	/// update the matching slot and button.
	/// </summary>
	private int buttonNum;
	/// <summary>
	/// Rounds left in the current AK47 burst, counted down by AK47Shot.
	/// </summary>
	private int ak47ShotCount;
	public float bulletSpeed = 150f;
	public float bulletMaxDistance = 300f;

	private void Awake()
	{
		lastShotTime = -99f;
		shotInterval_Contrast = (float)shotInterval;
		reloadingTime_Contrast = (float)reloadingTime;
		damage_Contrast = (int)damage;
		weaponAudio = GetComponent<WeaponAudio>();
	}

	public void Initialize(Human human, int _ownAmmunitionQuantity)
	{
		// Only the local owner starts the detector after 1 s and runs IC every 3 s, starting after
		// 3 s.
		if (human.isMine)
		{
			Invoke("StartDetection", 1f);
			InvokeRepeating("IC", 3f, 3f);
		}
		this.human = human;
		ownAmmunitionQuantity = _ownAmmunitionQuantity;
		beDestroy = false;
		// Loads a full bandolier if enough rounds are owned, otherwise all of them: owning 45 with
		// 30 per bandolier loads 30, while owning 12 loads 12.
		if ((int)ownAmmunitionQuantity > ammunitionQuantityPerBandolier)
		{
			bandolierAmmunitionQuantity = ammunitionQuantityPerBandolier;
		}
		else
		{
			bandolierAmmunitionQuantity = ownAmmunitionQuantity;
		}
		gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

	private void StartDetection()
	{
		ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
	}

	private void OnCheaterDetected()
	{
		// Reports only for the local human; ic blocks repeat reports from both the detector
		// callback and IC.
		if (!ic && human.isMine)
		{
			ic = true;
			human.gameManager.Cheat(17);
		}
	}

	public void Fire(int buttonNum)
	{
		Shot(buttonNum);
	}

	public void RPCFire()
	{
		RPCShot();
	}

	public void LookAtCarCore(Transform carCore)
	{
		firePoint.LookAt(carCore);
	}

	public void LookAtPosition(Vector3 position)
	{
		firePoint.LookAt(position);
	}

	public void LookAtFront(Vector3 bodyDirection)
	{
		// Keeps only the yaw of bodyDirection, so the fire point faces level along the body.
		firePoint.eulerAngles = new Vector3(0f, bodyDirection.y, 0f);
	}

	public bool CheckIsReady()
	{
		// In normal mode only the local human is rate-limited, and remote or human-less weapons
		// report ready. Test mode rate-limits whatever the owner. With shotInterval 0.5 and a last
		// shot at 10.0, a call at 10.4 returns false and one at 10.6 returns true.
		if (!test)
		{
			if (human != null && human.isMine)
			{
				if (Time.time - lastShotTime > (float)shotInterval)
				{
					return true;
				}
				return false;
			}
			return true;
		}
		if (Time.time - lastShotTime > (float)shotInterval)
		{
			return true;
		}
		return false;
	}

	private void Shot(int _buttonNum)
	{
		// Stored first; CheckAmmunitionQuantity and Reloaded read it to update this slot.
		buttonNum = _buttonNum;
		if (!reloading && CheckIsReady())
		{
			// Stamped before spawning, so the next CheckIsReady measures the interval from this
			// shot.
			lastShotTime = Time.time;
			if (!test)
			{
				switch (gameItemName)
				{
				case GameItemName.Shotgun:
					ShotgunShot();
					PlayFireSound();
					PlayFireEffect();
					BulletShellPopOut(bulletShellPoint.position);
					bandolierAmmunitionQuantity--;
					ownAmmunitionQuantity--;
					CheckAmmunitionQuantity();
					break;
				case GameItemName.SawnOffShotgun:
					SawnOffShotgunShot();
					PlayFireSound();
					PlayFireEffect();
					BulletShellPopOut(bulletShellPoint.position);
					bandolierAmmunitionQuantity--;
					ownAmmunitionQuantity--;
					CheckAmmunitionQuantity();
					break;
				// Starts a three-round burst; AK47Shot spends ammunition round by round, so no
				// count changes here.
				case GameItemName.AK47:
					ak47ShotCount = 3;
					AK47Shot();
					break;
				default:
					{
						// Single-projectile weapons all aim along the fire point's current angles.
						Vector3 fireEulerAngles = firePoint.eulerAngles;
						switch (gameItemName)
						{
						case GameItemName.Pistol:
							SpawnBullet(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							BulletShellPopOut(bulletShellPoint.position);
							bandolierAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						case GameItemName.Revolver:
							SpawnBullet(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							bandolierAmmunitionQuantity--;
							ownAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						case GameItemName.RPG:
							SpawnRPG(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							bandolierAmmunitionQuantity--;
							ownAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						case GameItemName.GatlingGun:
							SpawnBullet(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							BulletShellPopOut(bulletShellPoint.position);
							bandolierAmmunitionQuantity--;
							ownAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						case GameItemName.TankGun:
							SpawnRPG(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							bandolierAmmunitionQuantity--;
							ownAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						default:
							SpawnBullet(firePoint.position, fireEulerAngles);
							PlayFireSound();
							PlayFireEffect();
							BulletShellPopOut(bulletShellPoint.position);
							bandolierAmmunitionQuantity--;
							ownAmmunitionQuantity--;
							CheckAmmunitionQuantity();
							break;
						}
						break;
					}
				}
			}
			else
			{
				// Test mode skips projectiles and effects and only spends ammunition.
				bandolierAmmunitionQuantity--;
				ownAmmunitionQuantity--;
				CheckAmmunitionQuantity();
			}
		}
	}

	public void Throw(int _buttonNum, Vector3 force)
	{
		buttonNum = _buttonNum;
		// Uses the same readiness check and shot timer as Shot, so throwing and firing share one
		// interval.
		if (!reloading && CheckIsReady())
		{
			lastShotTime = Time.time;
			ThrowGrenade(force);
			PlayThrowGrenadeSound();
			bandolierAmmunitionQuantity--;
			ownAmmunitionQuantity--;
			CheckAmmunitionQuantity();
		}
	}

	/// <summary>
	/// Replays a throw with the sender's position and angles, with no readiness check and no
	/// ammunition change.
	/// </summary>
	public void RPCThrow(Vector3 force, Vector3 position, Vector3 eulerAngles)
	{
		RPCThrowGrenade(force, position, eulerAngles);
		PlayThrowGrenadeSound();
	}

	/// <summary>
	/// Runs after each spend. For the local human it mirrors the owned count into the backpack
	/// slot, and also into the button for a non-AI human. An empty bandolier then reloads if rounds
	/// remain; otherwise the weapon is dropped, firing is stopped and the slot is cleared.
	/// </summary>
	private void CheckAmmunitionQuantity()
	{
		if (!test)
		{
			if (human.isMine)
			{
				human.backpack.gameBackpackItemInfos_Weapon[buttonNum].itemCountOrAmmo = ownAmmunitionQuantity;
				if (!human.isAI)
				{
					human.humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(buttonNum, (int)ownAmmunitionQuantity, (int)bandolierAmmunitionQuantity);
				}
				if ((int)bandolierAmmunitionQuantity == 0)
				{
					if ((int)ownAmmunitionQuantity > 0)
					{
						Reload();
					}
					else
					{
						human.backpack.ThrowDownItemEffect(buttonNum);
						human.backpack.humanFireControlSystem.FireControl(false);
						human.backpack.ClearWeaponInfo(buttonNum);
					}
				}
			}
		}
		else if ((int)bandolierAmmunitionQuantity == 0 && (int)ownAmmunitionQuantity > 0)
		{
			// Test mode has no backpack or UI, so it only auto-reloads.
			Reload();
		}
	}

	/// <summary>
	/// Automatic reload, started when the bandolier runs dry; Reloaded runs after the scaled delay.
	/// </summary>
	public void Reload()
	{
		reloading = true;
		if (!test)
		{
			if (gameItemName == GameItemName.Revolver)
			{
				// The revolver ejects six shells, each scattered up to 0.25 units around the shell
				// point.
				for (int i = 0; i < 6; i++)
				{
					BulletShellPopOut(bulletShellPoint.position + Random.onUnitSphere * 0.25f);
				}
			}
			// The delay scales by (200 - weaponReloadSpeedPercent) / 100: with reloadingTime 2 s,
			// 100 percent gives 2 s and 150 percent gives 1 s. The button's reloading display gets
			// the same value.
			Invoke("Reloaded", (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
			PlayReloadSound();
			if (!human.isAI)
			{
				human.humanPlayerControl.gameItemButtonCenter.UpdateItemButtonReloading(buttonNum, (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
			}
		}
		else
		{
			Invoke("Reloaded", reloadingTime);
		}
	}

	/// <summary>
	/// Manual reload. It does nothing when the bandolier already holds what a reload would load: a
	/// full bandolier if enough rounds are owned, or every owned round otherwise. With 30 per
	/// bandolier, owning 20 with 20 loaded does nothing, while owning 20 with 5 loaded starts a
	/// reload.
	/// </summary>
	public void Reload(int _buttonNum)
	{
		if ((int)ownAmmunitionQuantity >= ammunitionQuantityPerBandolier)
		{
			if ((int)bandolierAmmunitionQuantity != ammunitionQuantityPerBandolier)
			{
				if (gameItemName == GameItemName.Revolver)
				{
					// Ejects six minus the loaded count of shells; with 2 loaded, 4 shells pop
					// out.
					for (int i = 0; i < 6 - (int)bandolierAmmunitionQuantity; i++)
					{
						BulletShellPopOut(bulletShellPoint.position + Random.onUnitSphere * 0.25f);
					}
				}
				reloading = true;
				Invoke("Reloaded", (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
				PlayReloadSound();
				if (!human.isAI)
				{
					human.humanPlayerControl.gameItemButtonCenter.UpdateItemButtonReloading(_buttonNum, (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
				}
			}
		}
		else if ((int)bandolierAmmunitionQuantity != (int)ownAmmunitionQuantity)
		{
			if (gameItemName == GameItemName.Revolver)
			{
				for (int i = 0; i < 6 - (int)bandolierAmmunitionQuantity; i++)
				{
					BulletShellPopOut(bulletShellPoint.position + Random.onUnitSphere * 0.25f);
				}
			}
			reloading = true;
			Invoke("Reloaded", (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
			PlayReloadSound();
			if (!human.isAI)
			{
				human.humanPlayerControl.gameItemButtonCenter.UpdateItemButtonReloading(_buttonNum, (float)reloadingTime * ((200 - (int)human.humanProperty.weaponReloadSpeedPercent) * 0.01f));
			}
		}
	}

	/// <summary>
	/// Replays another client's shot with the same projectiles and effects as Shot, but with no
	/// readiness check or timer; ammunition changes only through AK47Shot.
	/// </summary>
	private void RPCShot()
	{
		switch (gameItemName)
		{
		case GameItemName.Shotgun:
			ShotgunShot();
			PlayFireSound();
			PlayFireEffect();
			BulletShellPopOut(bulletShellPoint.position);
			break;
		case GameItemName.SawnOffShotgun:
			SawnOffShotgunShot();
			PlayFireSound();
			PlayFireEffect();
			BulletShellPopOut(bulletShellPoint.position);
			break;
		case GameItemName.AK47:
			ak47ShotCount = 3;
			AK47Shot();
			break;
		default:
			{
				Vector3 fireEulerAngles = firePoint.eulerAngles;
				switch (gameItemName)
				{
				case GameItemName.Pistol:
					SpawnBullet(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					BulletShellPopOut(bulletShellPoint.position);
					break;
				case GameItemName.Revolver:
					SpawnBullet(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					break;
				case GameItemName.RPG:
					SpawnRPG(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					break;
				case GameItemName.GatlingGun:
					SpawnBullet(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					BulletShellPopOut(bulletShellPoint.position);
					break;
				case GameItemName.TankGun:
					SpawnRPG(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					break;
				// Molotov replays nothing here.
				case GameItemName.Molotov:
					break;
				default:
					SpawnBullet(firePoint.position, fireEulerAngles);
					PlayFireSound();
					PlayFireEffect();
					BulletShellPopOut(bulletShellPoint.position);
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Each pellet gets its own random yaw offset within about 5 degrees either side of the fire
	/// point; usingCharacter 12 fires six pellets instead of five.
	/// </summary>
	private void ShotgunShot()
	{
		Vector3 eulerAngles;
		if (human.usingCharacter == 12)
		{
			for (int i = 0; i < 6; i++)
			{
				eulerAngles = firePoint.eulerAngles;
				eulerAngles.y += Random.Range(-5.01f, 5.01f);
				SpawnBullet(firePoint.position, eulerAngles);
			}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				eulerAngles = firePoint.eulerAngles;
				eulerAngles.y += Random.Range(-5.01f, 5.01f);
				SpawnBullet(firePoint.position, eulerAngles);
			}
		}
	}

	/// <summary>
	/// Same spread as ShotgunShot with one fewer pellet: four, or five for usingCharacter 12.
	/// </summary>
	private void SawnOffShotgunShot()
	{
		Vector3 eulerAngles;
		if (human.usingCharacter == 12)
		{
			for (int i = 0; i < 5; i++)
			{
				eulerAngles = firePoint.eulerAngles;
				eulerAngles.y += Random.Range(-5.01f, 5.01f);
				SpawnBullet(firePoint.position, eulerAngles);
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				eulerAngles = firePoint.eulerAngles;
				eulerAngles.y += Random.Range(-5.01f, 5.01f);
				SpawnBullet(firePoint.position, eulerAngles);
			}
		}
	}

	/// <summary>
	/// Fires one burst round and reschedules itself 0.1 s later while ak47ShotCount stays positive;
	/// a count of 3 gives rounds at 0, 0.1 and 0.2 s.
	/// </summary>
	private void AK47Shot()
	{
		Vector3 eulerAngles = firePoint.eulerAngles;
		SpawnBullet(firePoint.position, eulerAngles);
		PlayFireSound();
		PlayFireEffect();
		BulletShellPopOut(bulletShellPoint.position);
		// Only the local human spends rounds. An empty bandolier forces the count to 0, so the
		// decrement below makes it -1 and ends the burst.
		if (human.isMine)
		{
			bandolierAmmunitionQuantity--;
			ownAmmunitionQuantity--;
			CheckAmmunitionQuantity();
			if ((int)bandolierAmmunitionQuantity <= 0)
			{
				ak47ShotCount = 0;
			}
		}
		ak47ShotCount--;
		if (ak47ShotCount > 0)
		{
			Invoke("AK47Shot", 0.1f);
		}
	}

	/// <summary>
	/// Takes a pooled bullet and passes it the shooter's identity, the damage and the human's
	/// property modifiers.
	/// </summary>
	public void SpawnBullet(Vector3 position, Vector3 eulerAngles)
	{
		int extraDamage = 0;
		// usingCharacter 13 adds 2 damage with either sniper rifle.
		if (human.usingCharacter == 13 && (gameItemName == GameItemName.SniperRifle || gameItemName == GameItemName.SniperRifle2))
		{
			extraDamage = 2;
		}
		Bullet bullet = GamePool.bulletPool.Spawn(position, Quaternion.Euler(eulerAngles)).GetComponent<Bullet>();
		// The last argument is 1 for usingCharacter 6, 2 for 15 and 0 otherwise; SpawnRPG and both
		// grenade methods compute it the same way.
		bullet.Active(bulletSpeed, bulletMaxDistance, human.id, human.teamID, human.armyGroupID, human.GetCarID(), deathCauses, (int)damage + extraDamage, (int)human.humanProperty.weaponAtkPercent, (int)human.humanProperty.critPercent, (int)human.humanProperty.critDamagePercent, human.humanProperty.GetSkillTypeValue(SkillType.Poison), human.humanProperty.GetSkillTypeValue(SkillType.Ice), (human.usingCharacter == 6) ? 1 : ((human.usingCharacter == 15) ? 2 : 0));
		// Sets the shared flag the first time a local human whose Ice value is at least 60 fires
		// during play; the check for 0 stops it from being set again.
		if (GameManager.gameState == GameState.Playing && human.isMine && human.humanProperty.GetSkillTypeValue(SkillType.Ice) >= 60 && PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue == 0)
		{
			PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue = 1;
		}
	}

	/// <summary>
	/// Works like SpawnBullet but with a pooled rocket, and has no sniper bonus or Ice flag.
	/// </summary>
	public void SpawnRPG(Vector3 position, Vector3 eulerAngles)
	{
		Rocket rocket = GamePool.rocketPool.Spawn(position, Quaternion.Euler(eulerAngles)).GetComponent<Rocket>();
		rocket.Active(bulletSpeed, bulletMaxDistance, human.id, human.teamID, human.armyGroupID, human.GetCarID(), (int)damage, (int)human.humanProperty.weaponAtkPercent, (int)human.humanProperty.critPercent, (int)human.humanProperty.critDamagePercent, human.humanProperty.GetSkillTypeValue(SkillType.Poison), human.humanProperty.GetSkillTypeValue(SkillType.Ice), (human.usingCharacter == 6) ? 1 : ((human.usingCharacter == 15) ? 2 : 0));
	}

	private void ThrowGrenade(Vector3 force)
	{
		Vector3 grenadeEulerAngles = firePoint.eulerAngles;
		// Yaw is cleared, so the spawn rotation keeps only the fire point's x and z angles; other
		// clients receive these same angles.
		grenadeEulerAngles.y = 0f;
		GameObject grenade = Object.Instantiate(grenadePrefab, firePoint.position, Quaternion.Euler(grenadeEulerAngles));
		grenade.GetComponent<Grenade>().Active(force, human.id, human.teamID, human.GetCarID(), (human.usingCharacter == 6) ? 1 : ((human.usingCharacter == 15) ? 2 : 0));
		// Sends the slot, item, force and the exact spawn position and angles used here to the
		// other clients.
		human.photonView.RPC("RPCThrow", PhotonTargets.Others, buttonNum, (int)gameItemName, force, firePoint.position, grenadeEulerAngles);
	}

	private void RPCThrowGrenade(Vector3 force, Vector3 position, Vector3 eulerAngles)
	{
		GameObject grenade = Object.Instantiate(grenadePrefab, position, Quaternion.Euler(eulerAngles));
		grenade.GetComponent<Grenade>().Active(force, human.id, human.teamID, human.GetCarID(), (human.usingCharacter == 6) ? 1 : ((human.usingCharacter == 15) ? 2 : 0));
	}

	/// <summary>
	/// Invoked after the reload delay. It refills as Initialize does, loading the smaller of the
	/// owned total and the bandolier size, then clears reloading and refreshes a non-AI human's
	/// button.
	/// </summary>
	public void Reloaded()
	{
		if ((int)ownAmmunitionQuantity > ammunitionQuantityPerBandolier)
		{
			bandolierAmmunitionQuantity = ammunitionQuantityPerBandolier;
		}
		else
		{
			bandolierAmmunitionQuantity = ownAmmunitionQuantity;
		}
		reloading = false;
		if (!test && !human.isAI)
		{
			human.humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(buttonNum, (int)ownAmmunitionQuantity, (int)bandolierAmmunitionQuantity);
		}
	}

	private void DelayAddCollider()
	{
		base.gameObject.AddComponent<BoxCollider>();
	}

	private void DestroyObj()
	{
		BeDestroy();
		Object.Destroy(base.gameObject, 2f);
	}

	public void BeDestroy()
	{
		beDestroy = true;
	}

	public void Lock()
	{
		beLock = true;
	}

	public void Unlock()
	{
		beLock = false;
	}

	private void PlayFireSound()
	{
		weaponAudio.PlayFire();
	}

	private void PlayFireEffect()
	{
		// fireEffect is optional; weapons without one skip the effect.
		if ((bool)fireEffect)
		{
			fireEffect.Play();
		}
	}

	/// <summary>
	/// Spawns a pooled shell only while the human's body is shown and pushes it along the shell
	/// point's forward with a random force of 150 to 249.
	/// </summary>
	private void BulletShellPopOut(Vector3 pos)
	{
		if (human.isShowBody)
		{
			GamePool.bulletShellPool.Spawn(pos, firePoint.rotation).GetComponent<Rigidbody>().AddForce(bulletShellPoint.forward * (float)Random.Range(150, 250));
		}
	}

	private void PlayThrowGrenadeSound()
	{
		weaponAudio.PlayThrowGrenade();
	}

	/// <summary>
	/// Checks whether reloadingTime is below 1 s, shotInterval is below 0.1 s, damage is outside 1
	/// to 47, or any of them differs from its Awake copy. The first failing check reports once and
	/// stops.
	/// </summary>
	private void IC()
	{
		if (!ic)
		{
			if ((float)reloadingTime < 1f || (float)reloadingTime != reloadingTime_Contrast)
			{
				OnCheaterDetected();
				return;
			}
			if ((float)shotInterval < 0.1f || (float)shotInterval != shotInterval_Contrast)
			{
				OnCheaterDetected();
				return;
			}
			if ((int)damage <= 0 || (int)damage > 47 || (int)damage != damage_Contrast)
			{
				OnCheaterDetected();
				return;
			}
		}
	}

	private void PlayReloadSound()
	{
		// Picks a reload sequence and volume per weapon. The AK47, the revolver and both sniper
		// rifles reuse the pistol sequence, and unlisted weapons play nothing.
		switch (gameItemName)
		{
		case GameItemName.Pistol:
			weaponAudio.PlayPistolReload(1f);
			break;
		case GameItemName.GatlingGun:
			weaponAudio.PlayMachineGunReload(1f);
			break;
		case GameItemName.Shotgun:
			weaponAudio.PlayShotgunReload(0.5f);
			break;
		case GameItemName.RPG:
			weaponAudio.PlayRPGReload(0.5f);
			break;
		case GameItemName.AK47:
			weaponAudio.PlayPistolReload(1f);
			break;
		case GameItemName.SniperRifle:
			weaponAudio.PlayPistolReload(1f);
			break;
		case GameItemName.SniperRifle2:
			weaponAudio.PlayPistolReload(1f);
			break;
		case GameItemName.Revolver:
			weaponAudio.PlayPistolReload(1f);
			break;
		case GameItemName.SawnOffShotgun:
			weaponAudio.PlayShotgunReload(0.5f);
			break;
		}
	}

	private void StopReloadSound()
	{
		// Cancels the same sequence that PlayReloadSound picks for this weapon.
		switch (gameItemName)
		{
		case GameItemName.Pistol:
			weaponAudio.StopPistolReload();
			break;
		case GameItemName.GatlingGun:
			weaponAudio.StopMachineGunReload();
			break;
		case GameItemName.Shotgun:
			weaponAudio.StopShotgunReload();
			break;
		case GameItemName.RPG:
			weaponAudio.StopRPGReload();
			break;
		case GameItemName.AK47:
			weaponAudio.StopPistolReload();
			break;
		case GameItemName.SniperRifle:
			weaponAudio.StopPistolReload();
			break;
		case GameItemName.SniperRifle2:
			weaponAudio.StopPistolReload();
			break;
		case GameItemName.Revolver:
			weaponAudio.StopPistolReload();
			break;
		case GameItemName.SawnOffShotgun:
			weaponAudio.StopShotgunReload();
			break;
		}
	}
}
