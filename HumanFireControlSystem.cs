using UnityEngine;
using System.Collections.Generic;

// TargetInfo.cs holds the one TargetInfo (it also has targetType and targetRootPhotonView, which Human reads).
#if false
public struct TargetInfo
{
    public Transform coreTrigger;
    public string tag;
    public Transform uiSprite;
    public float aimLockSize;

    public TargetInfo(Transform _coreTrigger, string _tag, Transform _uiSprite, float _aimLockSize)
    {
        coreTrigger = _coreTrigger;
        tag = _tag;
        uiSprite = _uiSprite;
        aimLockSize = _aimLockSize;
    }

    /// <summary>
    /// This overload leaves aimLockSize unchanged, so the torus keeps its previous size.
    /// </summary>
    public void SetTarget(Transform _coreTrigger,string _tag)
    {
        coreTrigger = _coreTrigger;
        tag = _tag;
    }

    public void SetTarget(Transform _coreTrigger, string _tag,float _aimLockSize)
    {
        coreTrigger = _coreTrigger;
        tag = _tag;
        aimLockSize = _aimLockSize;
    }
}
#endif

public class HumanFireControlSystem : Photon.PunBehaviour
{
    public Weapon weapon;
    private float range;
    private float outRange;

    public SphereCollider sphereCollider;

    private List<Transform> enemyList = new List<Transform>();
    public TargetInfo targetInfo = new TargetInfo(null,string.Empty,null,0);
    [SerializeField]
    private HumanControl humanControl;
    [SerializeField]
    private Transform aimUISprite;
    [SerializeField]
    private AimTorusProjector aimTorusProjector;
    public Transform body;
    public Transform hand;
    public Transform turret;
    public Projector aimProjector;
    private bool isGetOnCar;
    private Transform myTransform;
    private Human human;

    private bool beDestroy = false;

    private float lastReactionTime;
    private bool discoverEnemy;

    private bool wasReaction;
    private float reactionTime;
    private bool isAI;

    private int hitRate;

    private bool isWeaponReady;
    private bool isPreciseShot;
    private float targetMovingSpeed;
    private Vector3 lastTargetPosition;
    private float lastDeltaTime;
    private Transform lastTarget;
    private bool canFire;
    private bool isMine;

    private VelocityAndDirection velocityAndDirection;
    private PhotonView myPhotonView;
    public WeaponAimRay weaponAimRay;
    public Parabola parabola;

    private RaycastHit rayHit;

    private bool isSearchEnemy;
    private Vector3 searchDirection;


    private Vector3 parabolaDirection;
    private float parabolaDistance;
    private bool isShowParabola;

    private Transform nowGetOn_CarCode;


    /// <summary>
    /// The PhotonView lives on the parent. On other clients this component is disabled and the
    /// visibility poll is never started, so only the owner runs fire control.
    /// </summary>
    private void Awake()
    {
        myTransform = transform;
        myPhotonView = myTransform.parent.GetComponent<PhotonView>();
        if (!myPhotonView.isMine)
        {
            isMine = false;
            isAI = false;
            enabled = false;
        }
        else
        {
            InvokeRepeating("CheckEnemyVisable", 0.1f, 0.1f);
        }
    }

    /// <summary>
    /// Runs every 0.1 s and drops the lock once the target is no longer visible.
    /// </summary>
    private void CheckEnemyVisable()
    {
        if (targetInfo.coreTrigger != null)
        {
        if (!GameCommonlyMethod.CheckVisible(targetInfo.coreTrigger))
        {
            targetInfo.coreTrigger = null;
        }
        }
    }
#region Update執行函式
    /// <summary>
    /// Driven by the owner rather than by Unity's Update. Pruning runs before the directional
    /// search so that search never sees out-of-range entries. Target position is recorded after
    /// aiming.
    /// </summary>
    public void UnityUpdate()
    {
        if (isMine && !beDestroy)
        {
            CheckOutRangeEnemy();
            if(isSearchEnemy)
                GetEnemyByDirection();
            
            if (isShowParabola)
            {
                UpdateParabola();
            }
            if (isMine)
            {
                SetAimUISprite();
                UpdateWeaponAimRay();
            }
            MarkTargetPosition();
        }
    }

    private void UpdateWeaponAimRay()
    {
        if (weaponAimRay.gameObject.activeSelf&&weapon!=null)
        {
            if (human.isFellDown)
            {
                weaponAimRay.gameObject.SetActive(false);
                return;
            }
            weaponAimRay.SetStartPosition(weapon.firePoint.position);
            if (targetInfo.coreTrigger == null)
            {
                weaponAimRay.SetColor_Orange();
                // With no target the ray is levelled by zeroing pitch and runs up to 110 units,
                // ending at the first hit.
                Vector3 levelEulerAngles = weapon.firePoint.eulerAngles;
                levelEulerAngles.x = 0;
                weaponAimRay.transform.SetPositionAndRotation(weapon.firePoint.position, Quaternion.Euler(levelEulerAngles));
                Vector3 dir2 = weaponAimRay.transform.forward;
                if (Physics.Raycast(weaponAimRay.transform.position, dir2, out rayHit, 110, 8390657))
                {
                    weaponAimRay.SetEndPosition(weapon.firePoint.position + dir2 * rayHit.distance);
                }
                else
                {
                    weaponAimRay.SetEndPosition(weapon.firePoint.position + dir2 * 110);
                }
            }
            else
            {
                weaponAimRay.SetColor_Red();

                // With a target the ray points straight at the core trigger and ends at the first
                // hit, or at 110 units.
                weaponAimRay.transform.SetPositionAndRotation(weapon.firePoint.position, Quaternion.FromToRotation(Vector3.forward, targetInfo.coreTrigger.position - weapon.firePoint.position));
                Vector3 dir = weaponAimRay.transform.forward;
                if (Physics.Raycast(weaponAimRay.transform.position, dir, out rayHit, 110, 8390657))
                {
                    weaponAimRay.SetEndPosition(rayHit.point);
                }
                else
                {
                    weaponAimRay.SetEndPosition(weapon.firePoint.position + dir * 110);
                }
            }
        }
        else
        {
        }
    }

    private void UpdateParabola()
    {
        if (weapon != null)
        {
            Vector3 direction = Vector3.zero;
            if (!isGetOnCar)
            {
                direction = body.forward;
            }
            else
            {
                direction = turret.forward;
            }
            direction.y = 0;
            // The distance is clamped to 0.3 and mapped linearly. 0.3 gives (3-1)*17+5 = 39, 0.1
            // gives 5, and 0 gives -12. Throw uses the same formula, so the preview arc matches
            // the throw strength.
            parabola.SetMoveDirection(weapon.firePoint.position, direction,((parabolaDistance>0.3f?0.3f:parabolaDistance)*10-1)*17+5);
        }
        else
        {
        }
    }
#endregion
    public void Initialize(Human human, bool isMine, bool isAI, int hitRate)
    {
        this.isAI = isAI;
        this.human = human;
        this.hitRate = hitRate;
        this.isMine = isMine;
        if (isMine)
        {
            aimUISprite.gameObject.SetActive(true);
        }
        beDestroy = false;
        SetFireControlSystem();
    }




    public void ChangeWeapon(Weapon _weapon)
    {
        if(_weapon == null)
        {
            return;
        }
        if(weapon != _weapon)
        {
            if (weapon != null)
            {
                weapon.gameObject.SetActive(false);
            }
            weapon = _weapon;
            weapon.gameObject.SetActive(true);
            // A new weapon restarts the reaction timer.
            lastReactionTime = Time.time;
            discoverEnemy = false;
            wasReaction = false;
            // The parent depends on whether the human is in a car, so a weapon equipped after
            // boarding goes on the turret.
            if (!isGetOnCar)
            {
                weapon.transform.parent = hand;
            }
            else
            {
                weapon.transform.parent = turret;
            }
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localEulerAngles = Vector3.zero;
            SetFireControlSystem();
        }
        // Runs even when the weapon did not change, so the animation type is always refreshed.
        human.humanAnimation.SetWeaponType(weapon.gameItemName);
    }

    /// <summary>
    /// The first frame with a target picks a random delay: 0.25 to 1.1 s for players and 0.25 to
    /// 2.1 s for AI. wasReaction turns true once that much time has passed since the last frame
    /// without a target.
    /// </summary>
    private void ReactionTime()
    {
        if(targetInfo.coreTrigger == null)
        {
            lastReactionTime = Time.time;
            discoverEnemy = false;
            wasReaction = false;
            return;
        }
        if (!discoverEnemy)
        {
            discoverEnemy = true;
            if (!isAI)
                reactionTime = UnityEngine.Random.Range(0.25f, 1.1f);
            else
                reactionTime = UnityEngine.Random.Range(0.25f, 2.1f);
        }
        if (!wasReaction)
        {
            if (Time.time - lastReactionTime> reactionTime)
            {
                wasReaction = true;
            }
        }
    }

    private void SetFireControlSystem()
    {
        // Enemies are collected inside the 105 trigger radius but only dropped beyond 115. The gap
        // stops a target on the border from being added and removed every frame.
        range = 105;
        outRange = range + 10;
        sphereCollider.radius = range;
        sphereCollider.enabled = true;

        isWeaponReady = true;
        isPreciseShot = false;
    }

    public void AimTarget(int randomSeed)
    {
        // Seeds Unity's global generator so that the same seed always gives the same hit roll
        // below. This also resets the sequence for every other user of UnityEngine.Random.
        UnityEngine.Random.InitState(randomSeed);
        AimTarget();
    }

    public void AimTarget()
    {
        if (weapon != null)
        {
            if (targetInfo.coreTrigger != null)
            {
                if (!isGetOnCar)
                {
                    body.LookAt(targetInfo.coreTrigger);
                }
                else
                {
                    turret.LookAt(targetInfo.coreTrigger);
                }
                if (isAI)
                {
                    weapon.LookAtCarCore(targetInfo.coreTrigger);
                }
                else
                {
                    // Roll is 0..99, so weapon 60 plus human 20 gives an 80% chance of a lead
                    // shot.
                    int rand = UnityEngine.Random.Range(0, 100);
                    if (rand < weapon.hitRatePercent + (int)human.humanProperty.hitRatePercent)
                    {
                        isPreciseShot = true;
                        velocityAndDirection = CalculateTargetVelocityAndDirection();
                        // Below 0.5 the target counts as stationary and is aimed at directly. This
                        // also keeps TrajectoryComputation from dividing by a near-zero speed.
                        if (velocityAndDirection.velocity < 0.5)
                        {
                            weapon.LookAtCarCore(targetInfo.coreTrigger);
                        }
                        else
                        {
                            weapon.LookAtPosition(TrajectoryComputation(targetInfo.coreTrigger, weapon.firePoint, velocityAndDirection.velocity, weapon.bulletSpeed, velocityAndDirection.direction));
                        }
                    }
                    else
                    {
                        isPreciseShot = false;
                        weapon.LookAtCarCore(targetInfo.coreTrigger);
                    }
                }
            }
            else
            {
                if (!isGetOnCar)
                {
                    weapon.LookAtFront(body.eulerAngles);
                }
                else
                {
                    weapon.LookAtFront(turret.eulerAngles);
                }
            }
        }
    }

    private VelocityAndDirection CalculateTargetVelocityAndDirection()
    {
        // Core triggers sit one level under a Human and two levels under a Car. Any other tag
        // reports zero speed, which AimTarget treats as stationary.
        switch (targetInfo.coreTrigger.tag)
        {
            case ("Car"):
                return targetInfo.coreTrigger.parent.parent.GetComponent<Car>().GetVelocityAndDirection();
            case ("Human"):
                return targetInfo.coreTrigger.parent.GetComponent<Human>().GetVelocityAndDirection();
            default:
                return new VelocityAndDirection(0, Vector3.zero);
        }
    }

    private void MarkTargetPosition()
    {
        if (targetInfo.coreTrigger)
        {
            lastTargetPosition = targetInfo.coreTrigger.position;
            lastDeltaTime = Time.deltaTime;
        }
    }

    private bool IsSameTarget()
    {
        if (targetInfo.coreTrigger == lastTarget)
        {
            return true;
        }
        return false;
    }

    public void OpenFire(int buttonNum,int randomSeed)
    {
        humanControl.OpenFire();
        AimTarget(randomSeed);
        weapon.Fire(buttonNum);
    }

    public void Throw(int buttonNum,float joystickCenterDistance)
    {
        humanControl.OpenFire();
        // Throw direction is halfway between the arc's forward and up axes, with the same
        // magnitude as the arc preview.
        weapon.Throw(buttonNum,  (parabola.transform.forward + parabola.transform.up).normalized*(((parabolaDistance > 0.3f ? 0.3f : parabolaDistance) * 10 - 1) * 17 + 5));
    }

    public void RPCThrow(Vector3 force, Vector3 position,Vector3 eulerAngles)
    {
        weapon.RPCThrow(force, position, eulerAngles);
    }

    public void OpenFire(Transform target, int randomSeed)
    {
        targetInfo.coreTrigger = target;
        humanControl.OpenFire();
        AimTarget(randomSeed);
        weapon.RPCFire();
    }

    /// <summary>
    /// Clears the lock so AimTarget points the weapon straight ahead of the body or turret.
    /// </summary>
    public void OpenFire()
    {
        targetInfo.coreTrigger = null;
        humanControl.OpenFire();
        AimTarget();
        weapon.RPCFire();
    }

    public void FireControl(bool canFire)
    {
        if (this.canFire != canFire)
        {
            this.canFire = canFire;
        }
    }

    #region  
    private void OnTriggerEnter(Collider other)
    {
        if (beDestroy == true)
        {
            return;
        }
        // The trigger can fire repeatedly for the same collider, so duplicates are skipped.
        if (!IsSameEnemy(other.transform))
        {
            enemyList.Add(other.transform);
        }
    }

    private bool IsSameEnemy(Transform newEnemy)
    {
        if (enemyList.Count > 0)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i] == newEnemy)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void GetEnemy()
    {
        if (enemyList.Count > 0)
        {
            if (targetInfo.coreTrigger != enemyList[0])
            {
                targetInfo.SetTarget(enemyList[0], enemyList[0].tag);
            }
        }
        else
        {
            targetInfo.coreTrigger = null;
        }
    }

    public void SearchEnemy(Vector3 _searchDirection)
    {
        isSearchEnemy = true;
        searchDirection = _searchDirection;
    }

    public void StopSearchEnemy()
    {
        isSearchEnemy = false;
    }

    public void ShowParabola(Vector3 direction,float distance)
    {
        isShowParabola = true;
        parabolaDirection = direction;
        parabolaDistance = distance;
    }

    public void HideParabola()
    {
        isShowParabola = false;
    }

    /// <summary>
    /// Picks the visible enemy closest in angle to searchDirection within a 15 degree cone. Enemies
    /// riding the same car as this human and this human's own car are skipped. With no match the
    /// lock is cleared.
    /// </summary>
    private void GetEnemyByDirection()
    {
        int closestIndex = -1;
        float maxAngle = 360;
        Vector3 vector3D = myTransform.position;
        for (int j = 0; j < enemyList.Count; j++)
        {
            if (enemyList[j] != null)
            {
                vector3D.y = enemyList[j].position.y;
                if (GameCommonlyMethod.CheckVisible(enemyList[j]))
                {
                    // The angle is measured in the horizontal plane: own position is lifted to the
                    // enemy's height first, so height difference does not widen the angle.
                    float angleEnemy = Vector3.Angle((enemyList[j].position-new Vector3(myTransform.position.x,enemyList[j].position.y,myTransform.position.z)), searchDirection);
                    if (angleEnemy <= 15)
                    {
                        if (!enemyList[j].CompareTag("Car"))
                        {
                            // Every entry not tagged Car is expected to have a Human above it.
                            Human h = enemyList[j].GetComponentInParent<Human>();
                            if (!h.dead && h.armyGroupID != human.armyGroupID)
                            {
                                if (h.humanFireControlSystem.nowGetOn_CarCode == null||(h.humanFireControlSystem.nowGetOn_CarCode!=null&&h.humanFireControlSystem.nowGetOn_CarCode!=nowGetOn_CarCode))
                                {
                                    if (closestIndex == -1 || angleEnemy < maxAngle)
                                    {
                                        maxAngle = angleEnemy;
                                        closestIndex = j;
                                    }
                                }
                            }
                        }
                        else if(enemyList[j]!=nowGetOn_CarCode)
                        {
                            if (closestIndex == -1 || angleEnemy < maxAngle)
                            {
                                maxAngle = angleEnemy;
                                closestIndex = j;
                            }
                        }
                    }
                }
            }
        }

        if (closestIndex != -1)
        {
            targetInfo.SetTarget(enemyList[closestIndex], enemyList[closestIndex].tag);
        }
        else
        {
            targetInfo.coreTrigger = null;
        }
    }

    /// <summary>
    /// Locks the nearest visible living enemy on foot, or the nearest visible intact car that
    /// carries an enemy. Squared distances are compared, which is enough for ordering.
    /// </summary>
    public void GetNearestEnemy()
    {
        int nearestIndex = -1;
        float nearestDistanceSqr = -1;
        Vector3 vector3D = myTransform.position;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] != null)
            {
                vector3D.y = enemyList[i].position.y;
                if (!enemyList[i].CompareTag("Car"))
                {
                    Human h = enemyList[i].GetComponentInParent<Human>();
                    if (!h.dead && h.armyGroupID != human.armyGroupID && GameCommonlyMethod.CheckVisible(enemyList[i])&&h.humanFireControlSystem.nowGetOn_CarCode==null)
                    {
                        float distance = (enemyList[i].position - myTransform.position).sqrMagnitude;
                        if (nearestDistanceSqr == -1 || distance < nearestDistanceSqr)
                        {
                            nearestDistanceSqr = distance;
                            nearestIndex = i;
                        }
                    }
                }
                else
                {
                    if (enemyList[i] != nowGetOn_CarCode && GameCommonlyMethod.CheckVisible(enemyList[i]))
                    {
                        Car car = enemyList[i].GetComponentInParent<Car>();
                        if (!car.beDestroy&& car.IsEnemyInCar(human.armyGroupID))
                        {
                            float distance = (enemyList[i].position - myTransform.position).sqrMagnitude;
                            if (nearestDistanceSqr == -1 || distance < nearestDistanceSqr)
                            {
                                nearestDistanceSqr = distance;
                                nearestIndex = i;
                            }
                        }
                    }
                }
            }
        }
        if (nearestIndex != -1)
        {
            targetInfo.SetTarget(enemyList[nearestIndex], enemyList[nearestIndex].tag);
        }
        else
        {
            targetInfo.coreTrigger = null;
        }
    }

    public void GetNearestEnemy_AI()
    {
        int nearestIndex = -1;
        float nearestDistanceSqr = -1;
        Vector3 vector3D = myTransform.position;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] != null)
            {
                vector3D.y = enemyList[i].position.y;

                if (!enemyList[i].CompareTag("Car"))
                {
                    Human h = enemyList[i].GetComponentInParent<Human>();
                    float distance = (enemyList[i].position - myTransform.position).sqrMagnitude;
                    // 1600 is 40 squared, so AI only considers enemies within 40 units, and
                    // visibility is not checked.
                    if (!h.dead && h.armyGroupID != human.armyGroupID &&distance <= 1600&& h.humanFireControlSystem.nowGetOn_CarCode == null)
                    {
                        if (nearestDistanceSqr == -1 || distance < nearestDistanceSqr)
                        {
                            nearestDistanceSqr = distance;
                            nearestIndex = i;
                        }
                    }
                }
                else
                {
                    float distance = (enemyList[i].position - myTransform.position).sqrMagnitude;
                    if (enemyList[i] != nowGetOn_CarCode && distance <= 1600)
                    {
                        Car car = enemyList[i].GetComponentInParent<Car>();
                        if (!car.beDestroy && car.IsEnemyInCar(human.armyGroupID))
                        {
                            if (nearestDistanceSqr == -1 || distance < nearestDistanceSqr)
                            {
                                nearestDistanceSqr = distance;
                                nearestIndex = i;
                            }
                        }
                    }
                }
            }
        }
        if (nearestIndex != -1)
        {
            targetInfo.SetTarget(enemyList[nearestIndex], enemyList[nearestIndex].tag);
        }
        else
        {
            targetInfo.coreTrigger = null;
        }
    }

    private void SetAimUISprite()
    {
        if (targetInfo.coreTrigger != null)
        {
            if (!aimUISprite.gameObject.activeSelf)
            {
                aimUISprite.gameObject.SetActive(true);
            }
            // Places the marker 6 units above the locked core.
            aimUISprite.position = targetInfo.coreTrigger.position + Vector3.up * 6;
            aimTorusProjector.SetSize(targetInfo.aimLockSize);
        }
        else
        {
            if (aimUISprite.gameObject.activeSelf)
            {
                aimUISprite.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Removes every entry that is gone, inactive or out of range. Entries that are still valid
    /// are kept.
    /// </summary>
    private void CheckOutRangeEnemy()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            Transform temple = enemyList[i];
            // Compared as squares, so the limit here is 115 * 115 = 13225.
            if (temple == null || !temple.gameObject.activeSelf || ((myTransform.position - temple.position).sqrMagnitude) > (outRange * outRange))
            {
                enemyList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Disabling the collider stops new entries; OnTriggerEnter also ignores any that still arrive.
    /// </summary>
    public void Dead()
    {
        beDestroy = true;
        sphereCollider.enabled = false;
    }

    public void Respawn()
    {
        beDestroy = false;
        sphereCollider.enabled = true;
    }

    /// <summary>
    /// Returns the lead point where a bullet from firePoint meets the target moving in a straight
    /// line. _targetDirection is used as the target's unit heading, so the root found is the
    /// distance the target travels. Callers only pass targetVelocity of 0.5 or more, so the
    /// division by it has a nonzero divisor.
    /// </summary>
    private Vector3 TrajectoryComputation(Transform target, Transform firePoint, float targetVelocity, float bulletVelocity, Vector3 _targetDirection)
    {
        //Assume that X' is target.velocity and Y' is bullet.velocity
        //(bullet.velocity * t)^2 = (target.position.x + X' *t - bullet.position.x)^2 + (target.position.y + Y' *t - bullet.position.y)^2
        // find t by utilizing the root formula

        Vector3 result = Vector3.zero;
        Vector3 deltaVec = firePoint.position - target.position;
        Vector3 targetVelocityVec = _targetDirection;

        float angle = Vector3.Angle(deltaVec, targetVelocityVec);
        float m_DeltaVecMag = deltaVec.magnitude;
        // Law of cosines with x = distance the target travels: (vb/vt)^2 x^2 = D^2 + x^2 - 2 D x
        // cos(angle). Moving all terms to one side gives a x^2 + b x + c = 0. Example: D = 10,
        // angle = 90, vb = 2 vt gives a = -3, b = 0, c = 100, and the roots are +-5.77. Then the
        // bullet covers sqrt(100 + 33.3) = 11.55, which is twice 5.77.
        float a = 1 - Mathf.Pow((bulletVelocity / targetVelocity), 2);
        float b = -(2 * m_DeltaVecMag * Mathf.Cos(angle * Mathf.PI / 180));
        float c = m_DeltaVecMag * m_DeltaVecMag;
        float temple = b * b - 4 * a * c;
        // With a negative discriminant there is no intercept, and the method returns Vector3.zero.
        if (temple >= 0)
        {
            float result1 = (-b + Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);
            float result2 = (-b - Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);
            // The larger root is kept.
            if (result1 < result2)
            {
                result1 = result2;
            }
            result = target.position + targetVelocityVec * result1;
        }


        return result;
    }


    /// <summary>
    /// Moves every carried weapon onto the turret and drops the current lock.
    /// </summary>
    public void GetOnCar(Transform _turret,Transform _carCode)
    {
        isGetOnCar = true;
        nowGetOn_CarCode = _carCode;
        turret = _turret;
        for (int i = 0; i < human.backpack.gameBackpackItemInfos_Weapon.Length; i++)
        {
            if (human.backpack.gameBackpackItemInfos_Weapon[i].weapon != null)
            {
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.parent = turret;
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.localPosition = Vector3.zero;
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.localEulerAngles = Vector3.zero;
            }
        }
        targetInfo.coreTrigger = null;
    }

    /// <summary>
    /// Moves every carried weapon back to the hand.
    /// </summary>
    public void GetOffCar()
    {
        isGetOnCar = false;
        turret = null;
        nowGetOn_CarCode = null;
        for (int i = 0; i < human.backpack.gameBackpackItemInfos_Weapon.Length; i++)
        {
            if (human.backpack.gameBackpackItemInfos_Weapon[i].weapon != null)
            {
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.parent = hand;
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.localPosition = Vector3.zero;
                human.backpack.gameBackpackItemInfos_Weapon[i].weapon.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    #endregion
}
