/*
 * Spins its Transform around one local axis chosen in the inspector, at rotateSpeed degrees per
 * second.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y,
        Z,
    }

    public Axis axis;
    public float rotateSpeed = 360f;

    private Transform myTransform;

    private Vector3 axisV3;
    
    // Use this for initialization
    void Start()
    {
        myTransform = transform;


        // The axis is read only in Start, so changing it later has no effect; at the default 360
        // the object turns once per second.
        switch (axis)
        {
            case Axis.X:
                axisV3 = new Vector3(1, 0, 0);
                break;
            case Axis.Y:
                axisV3 = new Vector3(0, 1, 0);
                break;
            case Axis.Z:
                axisV3 = new Vector3(0, 0, 1);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime so the speed does not depend on frame rate: at 30 fps each frame
        // turns 12 degrees.
        myTransform.Rotate(axisV3 * Time.deltaTime * rotateSpeed);
    }
}
