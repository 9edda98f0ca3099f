using UnityEngine;

/// <summary>
/// Drives a car from throttle and steering inputs in -1..1. Speed eases toward the throttle's
/// target, turning needs speed, and a turbo raises the top speed while it lasts. A destroyed car
/// takes no more input and stops.
/// </summary>
public class SimpleCarController : MonoBehaviour
{
    public ParticleSystem turboEffect;

    [SerializeField]
    private float maxSpeed = 20f;
    [SerializeField]
    private float maxReverseSpeed = 6f;
    [SerializeField]
    private float acceleration = 8f;
    [SerializeField]
    private float brakeDeceleration = 16f;
    [SerializeField]
    private float coastDeceleration = 4f;
    [SerializeField]
    private float turboSpeedPercent = 150f;
    [SerializeField]
    private float turboAcceleration = 20f;
    [SerializeField]
    private float turnSpeed = 60f;
    [SerializeField]
    private float fullTurnSpeed = 5f;

    private float motorInput;
    private float steerInput;
    private float driveSpeed;
    private bool isTurbo;
    private bool beDestroy;

    private Transform myTransform;
    private Vector3 lastPosition;
    private float currentSpeed;

    /// <summary>
    /// Measured speed along the car's forward axis in units per second, so it also holds for cars
    /// moved by the network. Negative when reversing.
    /// </summary>
    public float CurrentSpeed
    {
        get { return currentSpeed; }
    }

    /// <summary>
    /// Steering as a fraction of full lock, -1 (left) to 1 (right).
    /// </summary>
    public float CurrentSteerAngle
    {
        get { return steerInput; }
    }

    void Awake()
    {
        myTransform = transform;
        lastPosition = myTransform.position;
    }

    public void Drive(float motor, float steer)
    {
        if (beDestroy)
        {
            return;
        }
        motorInput = Mathf.Clamp(motor, -1f, 1f);
        steerInput = Mathf.Clamp(steer, -1f, 1f);
    }

    public void StartTurbo()
    {
        if (beDestroy)
        {
            return;
        }
        isTurbo = true;
        if (turboEffect != null)
        {
            turboEffect.Play();
        }
    }

    public void StopTurbo()
    {
        isTurbo = false;
        if (turboEffect != null)
        {
            turboEffect.Stop();
        }
    }

    public void BeDestroy()
    {
        StopTurbo();
        beDestroy = true;
        motorInput = 0;
        steerInput = 0;
        driveSpeed = 0;
    }

    void FixedUpdate()
    {
        float deltaTime = Time.fixedDeltaTime;

        float targetSpeed;
        float rate;
        if (isTurbo)
        {
            targetSpeed = maxSpeed * turboSpeedPercent * 0.01f;
            rate = turboAcceleration;
        }
        else
        {
            targetSpeed = motorInput >= 0 ? motorInput * maxSpeed : motorInput * maxReverseSpeed;
            if (motorInput == 0)
            {
                rate = coastDeceleration;
            }
            else if (driveSpeed != 0 && Mathf.Sign(motorInput) != Mathf.Sign(driveSpeed))
            {
                rate = brakeDeceleration;
            }
            else
            {
                rate = acceleration;
            }
        }
        driveSpeed = Mathf.MoveTowards(driveSpeed, targetSpeed, rate * deltaTime);

        if (driveSpeed != 0)
        {
            // Turning follows the direction of travel and needs speed: full rate from
            // fullTurnSpeed upward, none at a standstill.
            float turn = steerInput * turnSpeed * deltaTime * Mathf.Clamp(driveSpeed / fullTurnSpeed, -1f, 1f);
            myTransform.Rotate(0f, turn, 0f);
            myTransform.position += myTransform.forward * (driveSpeed * deltaTime);
        }

        Vector3 moved = myTransform.position - lastPosition;
        currentSpeed = Vector3.Dot(moved, myTransform.forward) / deltaTime;
        lastPosition = myTransform.position;
    }
}
