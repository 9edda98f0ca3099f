/*
 * Holds inspector-assigned references for a motorbike: its rigidbody, animation, wheel, smoke and
 * trail points, a fake human object, and an animation-playing flag.
 */
using UnityEngine;

public class Motorbike : MonoBehaviour
{
    public Rigidbody myRig;
    public Animation myAnim;
    public Transform frontWheelSmokePoint;
    public Transform backWheelSmokePoint;
    public Transform frontWheelTrailPoint;
    public Transform backWheelTrailPoint;
    public bool isPlayingAnimation;
    public GameObject fakeHumanGO;
    public Transform frontWheelPoint;
    public Transform backWheelPoint;
}
