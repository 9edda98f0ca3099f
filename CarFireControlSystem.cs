/*
 * Drives one car's turret. A trigger sphere sized to the weapon's range collects entering
 * transforms into enemyList, and the first entry becomes the target. After a random reaction
 * delay, the turret yaws toward the target and the weapon aims. Each frame, Update prunes the
 * front of the list, picks the target, advances the reaction timer and then aims, and it skips all
 * of this once BeDestroy has run. An Initialize method must run first, with weapon already set,
 * because it sets myTransform and sizes the trigger from weapon.range; weapon changes restart the
 * reaction delay.
 */
using System.Collections;
using UnityEngine;

public class CarFireControlSystem : MonoBehaviour
{
    public Weapon weapon;
    float range;
    /// <summary>
    /// Drop distance, 10 beyond range, so a target leaves the list only after moving past the
    /// trigger radius; range 50 gives 60, compared as squared distance 3600.
    /// </summary>
    float outRange;
    public Transform target;
    public SimpleCarController targetSimpleCarController;
    public SphereCollider sphereCollider;
    [SerializeField]
    Transform turret;
    Transform myTransform;
    bool beDestroy;
    int id;
    float lastReactionTime;
    bool discoverEnemy;//這個用來判定是否重新抓到敵人目標
    bool wasReaction;//反應時間結束
    float reactionTime;//玩家反應時間
    bool isAI;
    CarAudio carAudio;
    int hitRate;
    bool isWeaponReady = false;//檢查武器是否冷卻完畢
    bool isPreciseShot = false;//精準射擊模式
    [SerializeField]
    GameItemName defaultWeapon;
    [SerializeField]
    GameItemName disposableWeapon;
    bool canFire = false;
    /// <summary>
    /// Enemy transforms in arrival order; index 0 is always the current target.
    /// </summary>
    ArrayList enemyList = new ArrayList();
    private void Start()
    {
        carAudio = transform.parent.GetComponent<CarAudio>();
    }
    void Update()
    {
        if (!beDestroy)
        {
            CheckOutRangeEnemy();
            GetEnemy();
            ReactionTime();
            if (wasReaction)
            {
                AimTarget();
            }
        }
    }
    public void Initialize_BYOWeapon(int id, bool isAI, int hitRate)
    {
        this.isAI = isAI;
        this.id = id;
        this.hitRate = hitRate;
        beDestroy = false;
        myTransform = transform;
        SetFireControlSystem();
    }

    public void Initialize(int id, GameItemName _defaultWeapon, GameItemName _disposableWeapon, bool isAI, int hitRate)
    {
        this.isAI = isAI;
        this.id = id;
        this.hitRate = hitRate;
        beDestroy = false;
        myTransform = transform;
        defaultWeapon = _defaultWeapon;
        disposableWeapon = _disposableWeapon;
        SetFireControlSystem();
    }

    public void GetWeapon()//取得新武器
    {
        lastReactionTime = Time.time;
        discoverEnemy = false;
        wasReaction = false;
        SetFireControlSystem();
        carAudio.PlayGetWeapon();
    }

    public void GetWeapon(GameItemName GameItemName)
    {
        lastReactionTime = Time.time;
        discoverEnemy = false;
        wasReaction = false;
        SetFireControlSystem();
        carAudio.PlayGetWeapon();
    }

    public void ChangeWeapon(Weapon weapon)
    {
        lastReactionTime = Time.time;
        discoverEnemy = false;
        wasReaction = false;
        this.weapon = weapon;
        SetFireControlSystem();
        carAudio.PlayGetWeapon();
    }

    void ReactionTime()
    {
        if (target == null)
        {
            // Kept at the current time while there is no target, so the delay counts from the
            // frame a target appears.
            lastReactionTime = Time.time;
            discoverEnemy = false;
            wasReaction = false;
            return;
        }
        else
        {
            if (!discoverEnemy)
            {
                // A new delay is rolled once per acquired target: 0.25 to 1.1 seconds for a
                // player, up to 2.1 for AI.
                discoverEnemy = true;

                if (!isAI)
                {
                    reactionTime = Random.Range(0.25f, 1.1f);//玩家反應時間0.25~1.1
                }
                else
                {
                    reactionTime = Random.Range(0.25f, 2.1f);
                }
            }
            if (!wasReaction && (Time.time - lastReactionTime) > reactionTime)
            {
                wasReaction = true;
            }
        }
    }

    void InstantiateWeapon(int id, GameItemName gameBackpackItem)
    {
        // Takes a weapon object from the depot found by tag, parents it to the turret at zero
        // local offset and rotation, and uses its Weapon component.
        GameObject obj = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetWeapon(gameBackpackItem, Vector3.zero, Quaternion.identity);
        obj.transform.parent = turret;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;

        weapon = obj.GetComponent<Weapon>();
    }

    void SetFireControlSystem()
    {
        // Reads weapon.range, so weapon must be assigned first; the trigger radius follows the
        // range and both aiming flags reset.
        range = weapon.range;
        outRange = range + 10f;
        sphereCollider.radius = range;
        sphereCollider.enabled = true;

        isWeaponReady = true;
        isPreciseShot = false;
    }

    void AimTarget()//瞄準目標
    {
        if (target != null)
        {
            turret.LookAt(target);
            // LookAt may tilt the turret, so pitch and roll are zeroed and only the yaw toward the
            // target remains.
            turret.localEulerAngles = new Vector3(0, turret.localEulerAngles.y, 0);
            if (isAI)
            {
                weapon.LookAtCarCore(target);
            }
            else
            {
                #region 玩家的準心
                // The roll happens only on the frame the weapon goes from ready to not ready,
                // right after a shot, so each shot decides how the next aim is made.
                if (isWeaponReady != weapon.CheckIsReady())
                {
                    isWeaponReady = weapon.CheckIsReady();
                    if (!isWeaponReady)//武器冷卻中,及代表剛剛開完槍
                    {
                        // Random.Range(1,101) yields 1 to 100, so hitRate 70 wins on 1 to 69, a 69
                        // percent chance.
                        if (hitRate > Random.Range(1,101))
                        {
                            isPreciseShot = true;
                        }
                        else
                        {
                            isPreciseShot = false;
                        }
                    }
                }
                if (isPreciseShot)
                {
                    // Precise mode aims at a predicted lead point from the target car's current
                    // speed and the weapon's bullet speed.
                    weapon.LookAtPosition(TrajectoryComputation(target, weapon.firePoint, targetSimpleCarController.CurrentSpeed, weapon.bulletSpeed));
                }
                else
                {
                    weapon.LookAtCarCore(target);
                }
                #endregion
            }
        }
    }
    void Fire(int buttonNum)
    {
        #region Debug
        Debug.Log("Fire");
        #endregion
        if (target != null)
        {
            #region Debug
            Debug.Log("target != null");
            #endregion
            weapon.Fire(buttonNum);
        }
    }

    public void CanFire(bool canFire)
    {
        this.canFire = canFire;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each collider entering the trigger is added once; removal happens only in
        // CheckOutRangeEnemy.
        if (!beDestroy && !IsSameEnemy(other.transform))
        {
            enemyList.Add(other.transform);
        }
    }
    bool IsSameEnemy(Transform newEnemy)
    {
        if (enemyList.Count > 0)
        {
            foreach (Transform enemy in enemyList)
            {
                if (newEnemy == enemy)
                {
                    return true;
                }
            }
        }
        return false;
    }
    void GetEnemy()
    {
        if (enemyList.Count > 0)
        {
            // The controller is looked up on the target's parent, and only when the target
            // changes.
            if (target != (Transform)enemyList[0])
            {
                target = (Transform)enemyList[0];
                targetSimpleCarController = target.parent.GetComponent<SimpleCarController>();
            }
        }
        else
        {
            target = null;
        }
    }
    void CheckOutRangeEnemy()
    {
        // Only leading entries are checked: destroyed or too-distant ones at the front are
        // removed, and the loop stops at the first one still in range, so later entries are tested
        // once they reach the front; i-- keeps the index on the element that shifted into the
        // removed slot.
        for (int i = 0; i < enemyList.Count; i++)
        {
            Transform enemy = (enemyList[i] as Transform);
            if (enemy == null || (myTransform.position - enemy.position).sqrMagnitude > (outRange * outRange))
            {
                enemyList.RemoveAt(i);
                i--;
            }
            else
            {
                break;
            }
        }
    }
    public void BeDestroy()//我這台車子要死啦
    {
        // Stops Update's targeting, and disabling the trigger stops new entries.
        beDestroy = true;
        sphereCollider.enabled = false;
        weapon.BeDestroy();
    }
    /// <summary>
    /// Solves a quadratic for how far along its forward direction D the target travels before a
    /// bullet meets it, assuming straight motion at targetVelocity. E runs from the target to the
    /// fire point, K is its length and A the angle between E and D. With K = 10, A = 0 and a bullet
    /// twice as fast, a = -3, b = -20 and c = 100, giving roots -10 and 3.33. The larger root puts
    /// the aim point 3.33 units ahead of the target.
    /// </summary>
    Vector3 TrajectoryComputation(Transform target, Transform firePoint, float targetVelocity, float bulletVelocity)
    {
        #region 研究中
        Vector3 predictPosition = Vector3.zero;
        Vector3 selfToTarget = firePoint.position - target.position;//公式的E
        Vector3 directionOfEnemy = target.TransformDirection(Vector3.forward);//公式的D
        float angleBetweenPlayerAndDirection = Vector3.Angle(selfToTarget, directionOfEnemy);//算出E,D夾角 公式中的A
        float distance = selfToTarget.magnitude;//E長度 公式中的K
        if (Mathf.Approximately(targetVelocity, 0f))
        {
            // A stopped target is aimed at directly, which also avoids dividing by zero speed.
            return target.position;
        }
        float a = (1.0f - Mathf.Pow(bulletVelocity / targetVelocity, 2));//被開根號的左邊 公式中的Y
        float b = -2.0f * distance * Mathf.Cos(angleBetweenPlayerAndDirection * Mathf.Deg2Rad);//被開根號的右邊 公式中的V
        float c = distance* distance;//被開根號的右邊 公式中的X
        
        float n = b * b - 4 * a * c;
        // With no real root, predictPosition stays Vector3.zero and is returned as is.
        if (n >=0)
        {
            float x1 = (-b + Mathf.Sqrt((b * b) - 4 * a * c)) / (2.0f * a);
            float x2 = (-b - Mathf.Sqrt((b * b) - 4 * a * c)) / (2.0f * a);
            if(x1 < x2)
            {
                x1 = x2;
            }
            predictPosition = target.position + directionOfEnemy * x1;
        }
        #endregion
        return predictPosition;
    }
}
