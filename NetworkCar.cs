/*
 * Smooths a remote car toward network state and limits that work by distance from the game camera.
 * CheckDistance reschedules itself, turning the component on within 110 units of the camera and
 * off beyond that. While enabled, FixedUpdate extrapolates from the last Sync or Sync2 data. On
 * the owning side, NeedSync and UpdateLocalData keep a snapshot of the last stored state.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

public class NetworkCar : Photon.PunBehaviour {

    private Rigidbody rb;
    private Vector3 correctPlayerPos;
    private Quaternion correctPlayerRot;
    private Vector3 currentVelocity;
    private float updateTime;
    private Transform gameCamera;

    /// <summary>
    /// Holds 0 when the camera is nearer than 110 units and 1 otherwise; it chooses between
    /// smoothing and snapping.
    /// </summary>
    private float sycRate;
    public Car car;
    private float lastSycTime;
    public Vector3 lastSycPosition;
    public Quaternion lastSycRotation;
    public Vector3 lastSycVelocity;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        car = GetComponent<Car>();
        correctPlayerPos = transform.position;
        correctPlayerRot = transform.rotation;
        currentVelocity = rb.velocity;
        updateTime = Time.time;
        gameCamera = GameObject.FindWithTag("GameCamera").transform;
        // A random first delay of up to about one second staggers the checks of many cars.
        Invoke("CheckDistance", UnityEngine.Random.Range(0f, 1.01f));
    }

    void CheckDistance() {
        // Example: at 250 units, floor(2.27) = 2 is clamped to 1, so the next check comes in 1.1
        // s; at 50 units the result is 0 and the next check comes in 0.1 s. Invoke keeps firing
        // while the component is disabled, so this check can switch it back on.
        sycRate = Mathf.Clamp(Mathf.FloorToInt((gameCamera.position - transform.position).magnitude / 110), 0, 1);
        if (sycRate == 0) {
            if (!enabled) { enabled = true; }
        }
        else
        {
            if (enabled) { enabled = false; }
        }
        Invoke("CheckDistance", sycRate + 0.1f);
    }

    public void FixedUpdate() {
        if (sycRate == 0 && !photonView.isMine)
        {
            // Dead reckoning with elapsed time capped at 2 s: a car at (0,0,0) moving at (5,0,0)
            // aims for (2.5,0,0) after 0.5 s. Lerping by deltaTime*10 closes a fifth of the gap
            // per step with a 0.02 s step.
            float timeSinceLastUpdate = Mathf.Clamp(Time.time - updateTime, 0f, 2f);
            Vector3 predictedPosition = correctPlayerPos + (currentVelocity * timeSinceLastUpdate);
            rb.position = Vector3.Lerp(rb.position, predictedPosition, Time.deltaTime * 10);
            rb.rotation = Quaternion.Lerp(rb.rotation, correctPlayerRot, Time.deltaTime * 10);
        }
    }

    [PunRPC]
    public void Sync(Vector3 _position, Quaternion _rotation, Vector3 _velocity)
    {
        correctPlayerPos = _position;
        correctPlayerRot = _rotation;
        currentVelocity = _velocity;
        updateTime = Time.time;
        // Far cars are not smoothed, so they jump straight to the received state.
        if (sycRate == 1)
        {
            rb.position = correctPlayerPos;
            rb.rotation = correctPlayerRot;
        }
    }

    public void Sync2(Vector3 _position)
    {
        // Facing comes from travel since the previous sample, so it must be worked out before
        // correctPlayerPos is overwritten; velocity is zeroed, so no extrapolation follows.
        correctPlayerRot = Quaternion.FromToRotation(Vector3.forward, (_position - correctPlayerPos).normalized);
        correctPlayerPos = _position;
        currentVelocity = Vector3.zero;
        updateTime = Time.time;
        if (sycRate == 1)
        {
            rb.position = correctPlayerPos;
            rb.rotation = correctPlayerRot;
        }
    }

    public bool NeedSync()
    {
        // Only position is compared, each axis against a 0.001 tolerance, so turning in place does
        // not count as a change.
        if (Mathf.Abs(transform.position.x - lastSycPosition.x) > 0.001f ||
            Mathf.Abs(transform.position.y - lastSycPosition.y) > 0.001f ||
            Mathf.Abs(transform.position.z - lastSycPosition.z) > 0.001f)
        {
            return true;
        }
        return false;
    }

    public void UpdateLocalData()
    {
        // Sets the baseline that NeedSync compares against.
        lastSycPosition = transform.position;
        lastSycRotation = transform.rotation;
        lastSycVelocity = rb.velocity;
    }
}
