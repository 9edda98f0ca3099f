/*
 * Drives a remote character from network updates, with the same camera-distance limiting as the
 * car. Within 110 units the component runs, and FixedUpdate glides the body toward a predicted
 * position and turns it through HumanControl. Beyond that range the component is disabled, and
 * Sync calls place the body directly. Smoothing is skipped while human.nowCar is set. The owner
 * uses NeedSync against the snapshot stored by UpdateLocalData to tell whether position or look
 * direction has changed.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

public class NetworkHuman : Photon.PunBehaviour {

    [HideInInspector]
    public Human human;
    private Transform bodys;
    private Rigidbody rb;
    private HumanControl humanControl;
    private Vector3 correctPlayerPos;
    private Vector3 lookDirection;
    private Vector3 currentMoveDirection;
    private float updateTime;
    private Transform gameCamera;

    private float sycRate;
    private float lastSycTime;
    public Vector3 lastSycPosition;
    public Vector3 lastSycLookDirection;
    public Vector3 lastSycMoveDirection;

    void Awake()
    {
        human = GetComponent<Human>();
        bodys = human.bodys.transform;
        humanControl = GetComponent<HumanControl>();
        rb = GetComponent<Rigidbody>();
        correctPlayerPos = transform.position;
        lookDirection = humanControl.lookDirection;
        currentMoveDirection = Vector3.zero;
        updateTime = Time.time;
        gameCamera = GameObject.FindWithTag("GameCamera").transform;
        Invoke("CheckDistance", UnityEngine.Random.Range(0f, 1.01f));
    }

    /// <summary>
    /// Moves the body and the smoothing target together, so the next FixedUpdate does not pull the
    /// body back toward an old target.
    /// </summary>
    public void SetPosition(Vector3 position){
        correctPlayerPos = position;
        transform.position = correctPlayerPos;
    }

    void CheckDistance()
    {
        // Uses the same rule as the car: floor(distance/110) clamped to 0 or 1, rechecked every
        // 0.1 s when near and every 1.1 s when far.
        sycRate = Mathf.Clamp(Mathf.FloorToInt((gameCamera.position - transform.position).magnitude / 110), 0, 1);
        if (sycRate == 0)
        {
            if (!enabled) { enabled = true; }
        }
        else
        {
            if (enabled) { enabled = false; }
        }
        Invoke("CheckDistance", sycRate + 0.1f);
    }

    public void FixedUpdate() {
        // Smoothing runs only for nearby characters that are not owned locally and not in a car.
        if (sycRate == 0 && !human.isMine && human.nowCar == null)
        {
            // Extrapolation is capped at 0.25 s, so a stalled update stream lets the character
            // drift at most a quarter second of movement ahead.
            float timeSinceLastUpdate = Mathf.Clamp(Time.time - updateTime, 0, 0.25f);
            Vector3 predictedPosition = correctPlayerPos + (currentMoveDirection * timeSinceLastUpdate);
            transform.position = Vector3.Lerp(transform.position, predictedPosition, Time.deltaTime * 10);
            humanControl.Look(lookDirection);
        }
    }

    public void Sync(Vector3 _correctPlayerPos, Vector3 _lookDirection, Vector3 _moveDirection)
    {
        // Move direction is kept only when the new position is more than 0.2 units (0.04 squared)
        // from the last one; a smaller step zeroes it, so a standing character does not creep.
        if ((_correctPlayerPos - correctPlayerPos).sqrMagnitude > 0.04f)
        {
            currentMoveDirection = _moveDirection;
        }
        else
        {
            currentMoveDirection = Vector3.zero;
        }
        correctPlayerPos = _correctPlayerPos;
        lookDirection = _lookDirection;
        updateTime = Time.time;
        if (sycRate == 1)
        {
            // Far away the body is placed directly; while parachuting, LookAtOnce is used instead
            // of Look.
            if (!human.isParachuting)
            {
                transform.position = correctPlayerPos;
                humanControl.Look(lookDirection);
            }
            else
            {
                transform.position = correctPlayerPos;
                humanControl.LookAtOnce(lookDirection);
            }
        }
    }

    public void Sync(Vector3 _correctPlayerPos)
    {
        // Facing comes from the step since the last sample and is computed before correctPlayerPos
        // is replaced; if the two points match, normalized yields a zero vector.
        lookDirection = (_correctPlayerPos - correctPlayerPos).normalized;
        correctPlayerPos = _correctPlayerPos;
        currentMoveDirection = Vector3.zero;
        updateTime = Time.time;
        // A character in a car is not moved or turned here, even when far.
        if (sycRate == 1 && human.nowCar == null)
        {
            transform.position = correctPlayerPos;
            humanControl.LookAtOnce(lookDirection);
        }
    }

    public bool NeedSync()
    {
        if (Mathf.Abs(transform.position.x - lastSycPosition.x) > 0.001f ||
            Mathf.Abs(transform.position.y - lastSycPosition.y) > 0.001f ||
            Mathf.Abs(transform.position.z - lastSycPosition.z) > 0.001f)
        {
            return true;
        }
        // This check is reached only when position is unchanged; look direction is compared per
        // axis with the same 0.001 tolerance. Move direction is stored but not compared.
        if (Mathf.Abs(humanControl.lookDirection.x - lastSycLookDirection.x) > 0.001f ||
            Mathf.Abs(humanControl.lookDirection.y - lastSycLookDirection.y) > 0.001f ||
            Mathf.Abs(humanControl.lookDirection.z - lastSycLookDirection.z) > 0.001f)
        {
            return true;
        }
        return false;
    }

    public void UpdateLocalData()
    {
        // Snapshot read by NeedSync, so later comparisons start from the state stored here.
        lastSycPosition = transform.position;
        lastSycLookDirection = humanControl.lookDirection;
        lastSycMoveDirection = humanControl.realMoveDirection;
    }
}
