using UnityEngine;

public class GameObjectDestroy : MonoBehaviour {

	public int destroyTime = 5;

	// Use this for initialization
	void Start () {
		// The object is destroyed destroyTime seconds after Start. A value of 0 destroys it at the
		// end of the frame.
		Destroy(gameObject, destroyTime);
	}
}
