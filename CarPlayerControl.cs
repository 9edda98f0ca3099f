using UnityEngine;

/// <summary>
/// Added to a car while a driver sits in it. The local driver's throttle and steering from the
/// mobile controller drive the car; a remote driver's car follows the network instead.
/// </summary>
public class CarPlayerControl : MonoBehaviour
{
    private bool isMine;
    private SimpleCarController simpleCarController;
    private MobileController mobileController;

    public void Initialized(bool _isMine)
    {
        isMine = _isMine;
        simpleCarController = GetComponent<SimpleCarController>();
        if (isMine)
        {
            mobileController = GameObject.FindWithTag("MobileController").GetComponent<MobileController>();
        }
    }

    void FixedUpdate()
    {
        if (isMine && mobileController != null)
        {
            simpleCarController.Drive(mobileController.motorInput, mobileController.steerInput);
        }
    }
}
