using UnityEngine;

/// <summary>
/// Holds the car's wheel colliders. Car closes them while the car sleeps or is out of view and
/// opens them again when it comes back.
/// </summary>
public class EasySuspension : MonoBehaviour
{
    private WheelCollider[] wheelColliders;

    void Awake()
    {
        wheelColliders = GetComponentsInChildren<WheelCollider>();
    }

    public void OpenWheel()
    {
        SetWheels(true);
    }

    public void CloseWheel()
    {
        SetWheels(false);
    }

    private void SetWheels(bool open)
    {
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            wheelColliders[i].enabled = open;
        }
    }
}
