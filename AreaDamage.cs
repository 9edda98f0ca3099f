/*
 * Applies one burst of explosion damage to cars and humans whose colliders enter this object's
 * trigger during its short life. A spawner calls one of the Active overloads to load the
 * attacker's stats. That call plays a pooled explosion effect and schedules the object's
 * destruction 0.1 seconds later. OnTriggerEnter then reads the stored values for every body that
 * enters in that window. Cars are damaged at most once per burst through the markHitCars list,
 * while humans are checked only for being alive.
 */
using UnityEngine;
using System.Collections;

public class AreaDamage : MonoBehaviour 
{
	private string attacker_ID;
	private string attacker_TeamID;
	private int attacker_CarID;
	private DeathCauses deathCauses;
	private int damage;
	private int weaponAtkPercent;
	private int crit, critDamage;

	private int poison, slowDownPercent;
	private int attackEffect;

	/// <summary>
	/// Cars already damaged by this burst; WasMarkCar compares the entries by reference.
	/// </summary>
	private System.Collections.ArrayList markHitCars = new System.Collections.ArrayList();

	private bool beDestroy;

	/// <summary>
	/// Both overloads store identical state; this one points the pooled effect's forward axis
	/// straight up.
	/// </summary>
	public void Active(string _id, string _teamID, int _carID, DeathCauses _deathCauses, int _damage, int _weaponAtkPercent, int _crit, int _critDamage, int _poison, int _slowDownPercent, int _attackEffect)
	{
		attacker_ID = _id;
		attacker_TeamID = _teamID;
		attacker_CarID = _carID;
		damage = _damage;
		weaponAtkPercent = _weaponAtkPercent;
        crit = _crit;
        critDamage = _critDamage;
		poison = _poison;
		slowDownPercent = _slowDownPercent;
		deathCauses = _deathCauses;
		attackEffect = _attackEffect;
        GameObject g = GamePool.explosionPool.Spawn(transform.position, Quaternion.Euler(new Vector3(270,0,0)));
        g.GetComponent<ParticleControl>().Active();
        
		beDestroy = false;

		// Only colliders that enter within this 0.1 second window receive damage or a push.
		Invoke("DestroyObj", 0.1f);
	}

	public void Active(string _id, string _teamID, int _carID, DeathCauses _deathCauses, int _damage, int _weaponAtkPercent, int _crit, int _critDamage, int _poison, int _slowDownPercent, int _attackEffect, Vector3 direction)
	{
		attacker_ID = _id;
		attacker_TeamID = _teamID;
		attacker_CarID = _carID;
		damage = _damage;
		weaponAtkPercent = _weaponAtkPercent;
        crit = _crit;
        critDamage = _critDamage;
		poison = _poison;
		slowDownPercent = _slowDownPercent;
		deathCauses = _deathCauses;
		attackEffect = _attackEffect;
        // Turns the effect's forward axis toward the given direction instead of straight up.
        GameObject g = GamePool.explosionPool.Spawn(transform.position, Quaternion.FromToRotation(Vector3.forward, direction));
        g.GetComponent<ParticleControl>().Active();
        
		beDestroy = false;

		Invoke("DestroyObj", 0.1f);
	}

	

	private void DestroyObj()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Returns true for a car already in markHitCars; otherwise it records the car and returns
	/// false, so the first call for each car reports it as new and later calls do not.
	/// </summary>
	private bool WasMarkCar(Car car)
	{
		if(markHitCars.Count > 0)
		{
            for (int i = 0; i < markHitCars.Count; i++)
            {
                Car c = markHitCars[i] as Car;

                if (c == car)
                {
                    return true;
                }
            }
		}

        //不知道是否Mark过这台Car，就Mark上
        markHitCars.Add(car);

		return false;
	}

    private void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "CarBody":
                {
                    Car otherCar = other.attachedRigidbody.GetComponent<Car>();
                    if (WasMarkCar(otherCar) == false)
                    {
                        // Car damage doubles the weapon bonus above 100 percent: damage 40 with
                        // weaponAtkPercent 110 gives 40 × (10 × 2 + 100) × 0.01 = 48, and at 50
                        // percent the multiplier reaches zero.
                        int dmg = Mathf.RoundToInt(damage * ((weaponAtkPercent - 100) * 2 + 100) * 0.01f);

                        // Range(1, 101) yields an integer from 1 to 100, so crit is a percent
                        // chance: crit 0 never crits and crit 100 always does.
                        if (UnityEngine.Random.Range(1, 101) <= crit)
                        {
                            // critDamage is a percent multiplier rounded up, so 48 with critDamage
                            // 130 gives 62.4, which becomes 63.
                            dmg = Mathf.CeilToInt(dmg * (critDamage * 0.01f));
                            otherCar.BeHit(dmg, attacker_ID, true, otherCar.transform.position - transform.position);
                        }
                        else
                        {
                            otherCar.BeHit(dmg, attacker_ID, false, otherCar.transform.position - transform.position);
                        }
                    }

                    // The push is applied on every entry, including entries from cars that were
                    // already damaged by this burst.
                    otherCar.AddExplosionForce(transform.position, 5, 7500);

                    break;
                }

            case "HumanBody":
                {
                    Human _human = other.attachedRigidbody.GetComponent<Human>();

                    // Dead humans get neither damage nor push.
                    if (_human.dead == false)
                    {
                        // Humans use the plain percentage, so the same damage 40 at 110 percent
                        // gives 44.
                        int dmg = Mathf.RoundToInt(damage * weaponAtkPercent * 0.01f);

                        if (UnityEngine.Random.Range(1, 101) <= crit)
                        {
                            dmg = Mathf.CeilToInt(dmg * (critDamage * 0.01f));
                            _human.BeHit(dmg, attacker_ID, deathCauses, true, poison, slowDownPercent, attackEffect,
                                _human.transform.position - transform.position);
                        }
                        else
                        {
                            _human.BeHit(dmg, attacker_ID, deathCauses, false, poison, slowDownPercent, attackEffect,
                                _human.transform.position - transform.position);
                        }

                        _human.humanControl.AddExplosionForce(transform.position, 5, 100);
                    }

                    break;
                }
        }
    }
}
