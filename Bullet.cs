/*
 * Drives a pooled projectile from launch to recycling. Active loads the attacker's stats, sets the
 * velocity, attaches a pooled smoke trail and schedules a timed recycle. Update records the last
 * two frame positions. On a trigger hit, OnTriggerEnter uses those positions to raycast the path
 * just flown and find the impact point. It damages cars or living humans that are not the
 * shooter's own car or army group, plays hit effects, and recycles the bullet. The beDestroy flag
 * ensures that the hit path and the timeout recycle the bullet only once per activation.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    string attacker_ID;
    string attacker_TeamID;
    string attacker_ArmyGroupID;
    int attacker_CarID;
    DeathCauses deathCauses;
    bool move = false;
    int damage;
    int weaponAtkPercent;
    int crit;
    int critDamage;
    int poison;
    int slowDownPercent;
    int attackEffect;
    bool beDestroy = false;
    ParticleControl particleControl;
    [SerializeField]
    AudioClip hitCarSound;
    [SerializeField]
    AudioClip hitFlaconSound;
    [SerializeField]
    Rigidbody myRig;
    [SerializeField]
    Transform lightPoint;

    /// <summary>
    /// Reused by every impact raycast; it holds the contact point used for effects.
    /// </summary>
    RaycastHit rayHit;

    /// <summary>
    /// These hold the positions from the previous frame and the one before it; they are refreshed
    /// in Update.
    /// </summary>
    Vector3 lastPosition;
    Vector3 lastLastPosition;

    public void Active(float moveSpeed, float maxMoveDistance, string _id, string _teamID, string _attacker_ArmyGroupID, int _carID, DeathCauses _deathCauses, int _damage, int _weaponAtkPercent, int _crit, int _critDamage, int _poison, int _slowDownPercent, int _attackEffect)
    {
        attacker_ID = _id;
        attacker_TeamID = _teamID;
        attacker_ArmyGroupID = _attacker_ArmyGroupID;
        attacker_CarID = _carID;
        damage = _damage;
        weaponAtkPercent = _weaponAtkPercent;
        crit = _crit;
        critDamage = _critDamage;
        poison = _poison;
        slowDownPercent = _slowDownPercent;
        attackEffect = _attackEffect;
        deathCauses = _deathCauses;

        lightPoint.eulerAngles = new Vector3(45, 45, 0);

        lastPosition = transform.position;
        // Both history positions start at the spawn point, so a hit in the first frame raycasts
        // from where the bullet started.
        lastLastPosition = lastPosition;

        beDestroy = false;
        move = true;


        particleControl = GamePool.bulletSmokePool.Spawn(transform.position, transform.rotation).GetComponent<ParticleControl>();
        // The smoke trail follows this bullet until BulletDestroy detaches it.
        particleControl.Active(transform);

        myRig.velocity = transform.forward * moveSpeed;
        // A pooled bullet may still have a pending timeout from its previous use, so it is
        // cancelled before the new one is scheduled. The delay is the time needed to fly the
        // maximum distance; for example, 100 / 50 gives 2 seconds.
        CancelInvoke("BulletDestroy2");
        Invoke("BulletDestroy2", maxMoveDistance / moveSpeed);
    }
    void BulletDestroy(Vector3 position)
    {
        // The guard makes recycling happen once per activation, even if several triggers or the
        // timeout fire in the same frame.
        if (!beDestroy)
        {
            CancelInvoke("BulletDestroy2");
            beDestroy = true;
            // Unparenting lets the smoke fade out on its own delayed recycle instead of being
            // recycled along with the bullet.
            particleControl.transform.parent = null;
            particleControl.DelayRecycle();
            GamePool.bulletPool.Recycle(gameObject);
        }
    }

    /// <summary>
    /// Runs when the lifetime timer expires, and recycles in the same way as an impact.
    /// </summary>
    void BulletDestroy2()
    {
        if (!beDestroy)
        {
            CancelInvoke("BulletDestroy2");
            beDestroy = true;
            particleControl.transform.parent = null;
            particleControl.DelayRecycle();
            GamePool.bulletPool.Recycle(gameObject);
        }
    }

    void Update()
    {
        lastLastPosition = lastPosition;
        lastPosition = transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!beDestroy)
        {
            switch (other.tag)
            {
                case "CarBody":
                    Car _car = other.attachedRigidbody.GetComponent<Car>();
                    // Hits on the shooter's own car are ignored, and the bullet flies on.
                    if (attacker_CarID != _car.id)
                    {
                        bool crile = false;
                        // Any attack bonus above 100 percent counts double against cars. For
                        // example, damage 10 at 120 percent gives (20 * 2 + 100) = 140 percent,
                        // which is 14, while 100 percent leaves the damage unchanged.
                        damage = Mathf.RoundToInt(damage * ((weaponAtkPercent - 100) * 2 + 100) * 0.01f);
                        // Random.Range with integers excludes the upper bound, so the roll is 1 to
                        // 100 and crit acts as a percentage: 0 never crits and 100 always crits.
                        // Crit damage is also a percentage, rounded up, so 14 at 150 gives 21.
                        if (Random.Range(1, 101) <= crit)
                        {
                            crile = true;
                            damage = Mathf.CeilToInt(damage * (critDamage * 0.01f));
                        }
                        _car.BeHit(damage, attacker_ID, crile, transform.forward);

                        // Casts from the position two frames back to the current position, on
                        // layers 0 and 11. This finds where the bullet actually met the surface,
                        // since the trigger fires only after the bullet has already overlapped it.
                        // If nothing is hit, the effects fall back to the bullet's own position.
                        if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 1 << 0 | 1 << 11))
                        {
                            AudioManager.PlayAudioClip_OneShot(hitCarSound, rayHit.point, 5, 500, 1, crile ? 1.1f : 1);
                            BulletDestroy(rayHit.point);
                            GamePool.sparkParticlePool.Spawn(rayHit.point, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                        }
                        else
                        {
                            AudioManager.PlayAudioClip_OneShot(hitCarSound, transform.position, 5, 500, 1, crile ? 1.1f : 1);
                            BulletDestroy(transform.position);
                            GamePool.sparkParticlePool.Spawn(transform.position, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                        }
                    }
                    break;
                case "HumanBody":
                    Human _human = other.attachedRigidbody.GetComponent<Human>();

                    // Dead humans and members of the attacker's army group do not stop the bullet.
                    if (!_human.dead)
                    {
                        if (attacker_ArmyGroupID != _human.armyGroupID)
                        {
                            bool crile = false;
                            // Against humans, the attack percentage scales the damage directly,
                            // unlike the doubled bonus used for cars.
                            damage = Mathf.RoundToInt(damage * weaponAtkPercent * 0.01f);
                            
                            if (Random.Range(1, 101) <= crit)
                            {
                                crile = true;
                                damage = Mathf.CeilToInt(damage * critDamage * 0.01f);
                            }
                            _human.BeHit(damage, attacker_ID, deathCauses, crile, poison, slowDownPercent, attackEffect,transform.forward);

                            if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 1 << 0 | 1 << 11))
                            {
                                BulletDestroy(rayHit.point);
                                // Character 14 gets its own sound and a hit effect instead of
                                // sparks. The effect is spawned one unit back along the flight
                                // direction and parented to the human, so it moves with them.
                                if (_human.usingCharacter == 14)
                                {
                                    AudioManager.PlayAudioClip_OneShot(hitFlaconSound, rayHit.point, 5, 100, 0.3f, crile ? 1.1f : 1);
                                    GameObject falconHitEffect = GamePool.falconBeHitEffectPool.Spawn(rayHit.point - transform.forward, transform.rotation);
                                    falconHitEffect.transform.parent = _human.transform;
                                }
                                else
                                {
                                    GamePool.sparkParticlePool.Spawn(rayHit.point, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                                }
                            }
                            else
                            {
                                BulletDestroy(transform.position);
                                if (_human.usingCharacter == 14)
                                {
                                    AudioManager.PlayAudioClip_OneShot(hitFlaconSound, transform.position, 5, 100, 0.3f, crile ? 1.1f : 1);
                                    GameObject falconHitEffect = GamePool.falconBeHitEffectPool.Spawn(transform.position - transform.forward, transform.rotation);
                                    falconHitEffect.transform.parent = _human.transform;
                                }
                                else
                                {
                                    GamePool.sparkParticlePool.Spawn(transform.position, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                                }
                            }
                        }
                    }
                    break;
                // These tags never stop the bullet; it passes through them untouched.
                case "Bullet":
                case "Rocket":
                case "SoundTrigger":
                case "River":
                case "Item":
                case "Grenade":
                case "QiPaoTrigger":
                    break;
                // Any other tagged collider stops the bullet, and sparks are spawned at the
                // bullet's position.
                default:
                    if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 1 << 0 | 1 << 11))
                    {
                        BulletDestroy(rayHit.point);
                        GamePool.sparkParticlePool.Spawn(transform.position, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                    }
                    else
                    {
                        BulletDestroy(transform.position);
                        GamePool.sparkParticlePool.Spawn(transform.position, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
                    }
                    break;
            }
        }
    }

}
