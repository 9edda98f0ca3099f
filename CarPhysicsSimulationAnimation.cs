/*
 * Tilts a car's body model to mimic weight shift. Pitch comes from the change in speed between
 * physics steps and roll from the steering angle, each clamped and smoothed every FixedUpdate. A
 * self-rescheduling CheckVisible disables the component while the car is not visible, which stops
 * the tilt updates, and rechecks sooner for cars nearer the camera.
 */
using UnityEngine;

public class CarPhysicsSimulationAnimation : MonoBehaviour
{
    [SerializeField]
    Transform carBodyModel;
    Vector3 carBodyModelLocalEulerAngles;
    SimpleCarController simpleCarController;
    float lastSpeed;
    float speedFluctuationDifference;
    [SerializeField]
    float maxX = 5f;
    [SerializeField]
    float minX = -5f;
    [SerializeField]
    float maxZ = 10f;
    [SerializeField]
    float minZ = -10f;
    Transform myTransform;
    Camera mainCam;
    Transform gameCamera;
    bool visible = true;
    bool reset = true;
    public bool isReverseZ;

    void Start()
    {
        gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>().transform;
        simpleCarController = GetComponent<SimpleCarController>();
        myTransform = transform;
        mainCam = Camera.main;
        // The random first delay spreads the checks of many cars over different frames.
        Invoke("CheckVisible", Random.Range(1.01f, 2.01f));
}

    private void FixedUpdate()
    {
        SimulationX();
        SimulationZ();
    }
    void SimulationX()
    {
        speedFluctuationDifference = (simpleCarController.CurrentSpeed - lastSpeed);
        lastSpeed = simpleCarController.CurrentSpeed;

        // For example, speed rising 0.25 per step with maxX 5 gives 2.5, so the body pitches
        // toward -2.5 degrees; larger changes stop at the limits.
        float x = 2 * speedFluctuationDifference * maxX;
        x = x > maxX ? maxX : x < minX ? minX : x;
        carBodyModelLocalEulerAngles.x = Mathf.LerpAngle(carBodyModelLocalEulerAngles.x, -x, Time.deltaTime * 5);
        carBodyModel.localEulerAngles = carBodyModelLocalEulerAngles;
    }
    void SimulationZ()
    {
        float z = 2 * simpleCarController.CurrentSteerAngle * maxZ;
        z = z > maxZ ? maxZ : z < minZ ? minZ : z;
        carBodyModelLocalEulerAngles.z = Mathf.LerpAngle(carBodyModelLocalEulerAngles.z,isReverseZ? -z: z, Time.deltaTime * 5);
        carBodyModel.localEulerAngles = carBodyModelLocalEulerAngles;
    }

    void CheckVisible()
    {
        if (GameCommonlyMethod.CheckVisible(myTransform))
        {
            visible = true;
            enabled = true;
        }
        else
        {
            visible = false;
            enabled = false;
        }
        // The recheck delay is 1 second plus 1 per full 100 units from the camera, so a car 250
        // units away is checked again in 3 seconds.
        Invoke("CheckVisible", Mathf.FloorToInt((gameCamera.position - transform.position).magnitude / 100) + 1);
    }
}
