/*
 * Records the object's starting world position and rotation, then every 10 seconds after a random
 * 1–10 second delay, restores both and zeroes its Rigidbody's velocities if it has drifted over
 * 200 units away.
 */
using UnityEngine;

public class GameObjectRight : MonoBehaviour {

	public Vector3 originWorldPosition;
	public Vector3 originWorldEulerAngles;
	
	// Use this for initialization
	void Start () {
		originWorldPosition = transform.position;
		originWorldEulerAngles = transform.eulerAngles;
		
		//提升低帧下的性能
		InvokeRepeating("Right", Random.Range(1f, 10f), 10f);
	}
	
	
	private void Right () {
		if ((originWorldPosition - transform.position).sqrMagnitude > 200 * 200) {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			transform.position = originWorldPosition;
			transform.eulerAngles = originWorldEulerAngles;
		}
	}
}
