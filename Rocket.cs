/*
 * A pooled rocket projectile: Active loads the shot's damage stats, attaches a pooled smoke trail,
 * launches it at a fixed velocity and schedules a timeout explosion. It explodes on the first
 * qualifying trigger contact or when the timeout fires; both paths play a sound, spawn an
 * area-damage object carrying the stats, detach the trail and return the rocket to its pool. The
 * beDestroy flag limits each launch to a single explosion.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rocket : MonoBehaviour {
	public string attacker_ID;
	public string attacker_TeamID;
	public string attacker_ArmyGroupID;
	public int attacker_CarID;

	[SerializeField]
	private GameObject areaDamage;

	private bool move;//是否移动

	//直接伤害
	private int damage;

	//对汽车的伤害系数
	private int weaponAtkPercent;

	//暴击概率
	private int crit;
	//暴击伤害倍率
	private int critDamage;

	//中毒效果概率
	private int poison;
	//减速百分比
	private int slowDownPercent;

	//0.无 1.普通伤害 2.暴击伤害 3.加速
	private int attackEffect;

	/// <summary>
	/// Reset in Active, because pooled instances are reused after exploding.
	/// </summary>
	private bool beDestroy;

	private ParticleControl particleControl;

	[SerializeField]
	private AudioClip explisionSound;

	[SerializeField]
	private Rigidbody myRig;
	[SerializeField]
	private Transform lightPoint;

	private RaycastHit rayHit;

	/// <summary>
	/// Positions from the last two Updates; the trigger can fire once the rocket is already inside
	/// a collider, so hits are traced back from the older position to find the entry point.
	/// </summary>
	private Vector3 lastPosition;
	private Vector3 lastLastPosition;

	private static Dictionary<string, int> colliderNameIndex;

	//激活本地
	public void Active(float moveSpeed, float maxMoveDistance, string id, string teamID, string armyGroupID, int carID, int _damage, int _weaponAtkPercent, int _crit, int _critDamage, int _poison, int _slowDownPercent, int _attackEffect) {

		this.attacker_ID = id;
		this.attacker_TeamID = teamID;
		this.attacker_ArmyGroupID = armyGroupID;

		this.attacker_CarID = carID;

		this.damage = _damage;

		this.weaponAtkPercent = _weaponAtkPercent;

		this.crit = _crit;
		this.critDamage = _critDamage;

		this.poison = _poison;
		this.slowDownPercent = _slowDownPercent;
		this.attackEffect = _attackEffect;

		this.lightPoint.eulerAngles = new Vector3(45, 45, 0);

		lastPosition = transform.position;
		lastLastPosition = lastPosition;

		beDestroy = false;
		move = true;

		particleControl = GamePool.rocketSmokePool.Spawn(transform.position, transform.rotation).GetComponent<ParticleControl>();
		particleControl.Active(transform);
		myRig.velocity = transform.forward * moveSpeed;

		// Clears any timeout left over from a previous use of this pooled object.
		CancelInvoke("RocketDestroy2");
		// The timeout is distance over speed: 100 units at 50 per second explodes after 2 s.
		Invoke("RocketDestroy2", maxMoveDistance / moveSpeed);
	}

	void Update() {

		lastLastPosition = lastPosition;

		lastPosition = transform.position;
	}

	//和物体相撞后 销毁自身 进行 groupDamage区域伤害
	private void RocketDestroy(Vector3 position) {

		if (!beDestroy)
		{
			CancelInvoke("RocketDestroy2");
			beDestroy = true;

			AudioManager.PlayAudioClip_OneShot(explisionSound, position, 10, 500, 1, 1);

			GameObject areaDamage = GameObject.Instantiate(this.areaDamage, position, this.areaDamage.transform.rotation);
			areaDamage.GetComponent<AreaDamage>().Active(attacker_ID, attacker_TeamID, attacker_CarID, DeathCauses.RPG, damage, weaponAtkPercent, crit, critDamage, poison, slowDownPercent, attackEffect, transform.forward);

			// The trail is unparented so it can fade out on its own after the rocket goes back to
			// the pool.
			particleControl.transform.parent = null;
			particleControl.DelayRecycle();
			GamePool.rocketPool.Recycle(gameObject);
		}
		
	}

	//达到最大飞行距离后 销毁自身 进行区域伤害
	private void RocketDestroy2(){
		if (!beDestroy)
		{
			CancelInvoke("RocketDestroy2");
			beDestroy = true;

			AudioManager.PlayAudioClip_OneShot(explisionSound, transform.position, 10, 500, 1, 1);
			GameObject areaDamage = GameObject.Instantiate(this.areaDamage, transform.position, this.areaDamage.transform.rotation);
			areaDamage.GetComponent<AreaDamage>().Active(attacker_ID, attacker_TeamID, attacker_CarID, DeathCauses.RPG, damage, weaponAtkPercent, crit, critDamage, poison, slowDownPercent, attackEffect, transform.forward);

			particleControl.transform.parent = null;
			particleControl.DelayRecycle();
			GamePool.rocketPool.Recycle(gameObject);
		}
		
	}

	void OnTriggerEnter(Collider other) {
		if (!beDestroy)
		{
			string colliderTag = other.tag;

			if (colliderTag == "CarBody")
			{
				Car car = other.attachedRigidbody.GetComponent<Car>();
				
				// The shooter's own car does not stop the rocket.
				if (attacker_CarID != car.id)
				{
					Vector3 origin = lastLastPosition;
					Vector3 direction = transform.position - lastLastPosition;
					float dist = (transform.position - lastLastPosition).magnitude;

					// Ray from lastLastPosition to the current position with layer mask 2049; a
					// hit puts the explosion at the hit point, otherwise at the current position.
					if (Physics.Raycast(origin, direction, out rayHit, dist, 2049))
					{
						RocketDestroy(rayHit.point);
					}
					else
					{
						RocketDestroy(transform.position);
					}
				}
			}
			else if (colliderTag == "HumanBody")
			{
				Human human = other.attachedRigidbody.GetComponent<Human>();

				// Dead soldiers and those in the shooter's army group do not stop the rocket.
				if (!human.dead && attacker_ArmyGroupID != human.armyGroupID) {
					Vector3 origin = lastLastPosition;
					Vector3 direction = transform.position - lastLastPosition;
					float dist = (transform.position - lastLastPosition).magnitude;

					if (Physics.Raycast(origin, direction, out rayHit, dist, 2049))
					{
						RocketDestroy(rayHit.point);
					}
					else
					{
						RocketDestroy(transform.position);
					}    
				}
			}
			else if (colliderTag == "Bullet" || colliderTag == "Rocket" || colliderTag == "SoundTrigger"
			|| colliderTag == "River" ||  colliderTag == "Item" || colliderTag == "Grenade" || colliderTag == "QiPaoTrigger")
			{

			}
			else
			{
				// Any tag not handled above detonates the rocket, while the tags in the empty
				// branch let it fly through.
				if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 2049))
				{
	                RocketDestroy(rayHit.point);
				}
				else
				{
					RocketDestroy(transform.position);
				}
			}
		}
	}
}
