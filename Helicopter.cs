/*
 * Flies an object around the camera. Awake caches the transform, unparents followPointRoot and
 * targets the object tagged GameCamera. Each physics step the object turns toward the target and
 * eases its speed toward a value that grows with horizontal distance beyond a stopping radius. It
 * then moves forward, tilts the model for speed and turn, and sets its height from Perlin noise.
 * Active re-enables it at an offset from the target given by
 * MyRandom.SpheresSideRandomPoint2D(100).
 */
using UnityEngine;

public class Helicopter:MonoBehaviour
{
    public Transform target;
    public Transform followPointRoot;
    public Transform followPoint;
    private Transform myTransform;

    public float currentSpeed;
    public float targetSpeed;

    Vector3 direction;
    float distance;
    public float maxSpeed = 30f;
    public float stopMoveMinDistance = 10f;
    public float rotateSpeed = 30f;
    public float flyHeight = 0;
    public float heightScale = 1f;
    public float xScale = 1f;
    public bool reverse = false;

    public Transform model;

    public void Active()
    {
        gameObject.SetActive(true);
        myTransform.position = target.position + MyRandom.SpheresSideRandomPoint2D(100);
    }

    public void Unactive()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        myTransform = transform;
        followPointRoot.parent = null;
        FindTarget();
    }

    void FindTarget()
    {
        target = GameObject.FindWithTag("GameCamera").transform;
    }

    void UpDown()
    {
        // PerlinNoise returns roughly 0 to 1. With reverse set the value becomes 1 minus it, so
        // for heightScale 2 the offset spans -1 to 1 instead of 0 to 2.
        float perlinHeight = heightScale * Mathf.PerlinNoise(Time.time * xScale, 0f);
        if (reverse)
        {
            perlinHeight = 1f - perlinHeight;
        }

        Vector3 pos = transform.position;
        pos.y = flyHeight + perlinHeight;
        transform.position = pos;
    }

    public void MoveToTarget()
    {
        if (target)
        {
            Vector3 position = myTransform.position;
            position.y = 0;
            Vector3 targetPosition = target.position;
            targetPosition.y = 0;

            direction = (targetPosition - position).normalized;
            distance = (targetPosition - position).magnitude;
            // Example: maxSpeed 30 and stopMoveMinDistance 10 at distance 15 give 30/10*5 = 15.
            // Distance 20 or more gives 60 or more, clamped to 30, and anything within 10 gives 0.
            targetSpeed = maxSpeed / stopMoveMinDistance * (((distance - stopMoveMinDistance) < 0) ? 0 : distance - stopMoveMinDistance);
            targetSpeed = (targetSpeed > maxSpeed) ? maxSpeed : ((targetSpeed < 0) ? 0 : targetSpeed);

            if(currentSpeed < targetSpeed)
            {
                // Speed changes by 50 per second toward targetSpeed regardless of the gap, so it
                // can sit one step either side of it.
                currentSpeed += Time.deltaTime * 50f;
            }
            else
            {
                currentSpeed -= Time.deltaTime * 50f;
            }
            currentSpeed = (currentSpeed > maxSpeed) ? maxSpeed : ((currentSpeed < 0) ? 0 : currentSpeed);
            // The move is along the current facing, not straight at the target; LookAtTarget turns
            // it each step.
            myTransform.position += myTransform.forward * currentSpeed * Time.deltaTime;
        }
    }

    public void LookAtTarget()
    {
        // For a target level with the helicopter, the normalized cross product points straight up
        // or down, so y is +1 or -1 and the turn is rotateSpeed degrees per second toward that
        // side; a target dead ahead gives zero.
        Vector3 crossVec = Vector3.Cross(myTransform.forward, target.position - myTransform.position).normalized;
        myTransform.Rotate(0, crossVec.y * Time.deltaTime * rotateSpeed, 0);
    }

    public void SimulationAnimation()
    {
        Vector3 crossVec = Vector3.Cross(model.forward, target.position - model.position).normalized;
        Vector3 eulerAngles = Vector3.zero;
        // eulerAngles starts at zero on each call, so the lerp only covers Time.deltaTime*25 of
        // the way. Example: a 0.02 s step gives a pitch of half the clamped speed.
        eulerAngles.x = Mathf.LerpAngle(eulerAngles.x, Mathf.Clamp(currentSpeed, -30, 30), Time.deltaTime * 25);
        eulerAngles.z = Mathf.LerpAngle(eulerAngles.z, crossVec.y * Mathf.Clamp(-currentSpeed, -30, 30), Time.deltaTime * 25);
        model.localEulerAngles = eulerAngles;
    }


    void FixedUpdate()
    {
        // The order is turn, then move along the new forward, then tilt the model; UpDown runs
        // last and overwrites any vertical part of the move.
        LookAtTarget();
        MoveToTarget();
        SimulationAnimation();
        UpDown();
    }
}
