/*
 * Lets a vehicle be driven from the on-screen joystick. Awake caches the transform, the
 * SimpleCarController on the same object and the MobileController found by tag, and Update reads
 * the joystick's moveDirection only while canControl is true.
 */
using UnityEngine;

public class CarPlayerController : MonoBehaviour
{
	public bool canControl;

	private SimpleCarController simpleCarController;//载具控制脚本
	private MobileController mobileController;//左边虚拟摇杆
	private Transform myTransform;
	[SerializeField]
	private float motorInputSpeed = 10f;//载具油门速度
	private float motorInput;//载具油门

	void Awake()
	{
		myTransform = transform;
		simpleCarController = GetComponent<SimpleCarController>();
		// Needs an object tagged MobileController in the scene, because FindWithTag returns null
		// otherwise and this line then throws.
		mobileController = GameObject.FindWithTag("MobileController").GetComponent<MobileController>();
	}

	void Update()
	{
		if (canControl)
		{
			//向前
			if (Vector3.Cross(myTransform.forward, mobileController.moveDirection).y >= 0)
			{

			}
			//向后
			else if (Vector3.Cross(myTransform.forward, mobileController.moveDirection).y < 0)
			{

			}
		}
	}

	//方向旋转
	private Vector3 DirectionRotate(Vector3 inputDirection, float rotateAngle)
	{
		Vector3 outputDirection = Vector3.zero;
		// Converts degrees to radians, then rotates x and z about the vertical axis while y stays
		// 0; for example (1,0,0) rotated by 90 gives about (0,0,1).
		float angle = 0.01745329251994329576923690768489f * rotateAngle;
		outputDirection.x = inputDirection.x * Mathf.Cos(angle) - inputDirection.z * Mathf.Sin(angle);
		outputDirection.z = inputDirection.x * Mathf.Sin(angle) + inputDirection.z * Mathf.Cos(angle);
		return outputDirection;
	}
}
