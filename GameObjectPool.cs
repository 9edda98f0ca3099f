/*
 * Keeps a stack of inactive prefab instances so they can be reused instead of created and
 * destroyed each time. Awake fills the first initializationCount slots. Spawn takes the top
 * instance and activates it, or instantiates a new one when the stack is empty. Recycle
 * deactivates an object and pushes it back, or destroys it once all maxInitializationCount slots
 * are full.
 */
using UnityEngine;

// A simple object pooling system.
public class GameObjectPool : MonoBehaviour {
	public GameObject objPrefab;
	public int initializationCount;
	public int maxInitializationCount;
	[SerializeField] GameObject[] gameObjects;
	/// <summary>
	/// Number of stored instances and also the next free slot, so gameObjects[index - 1] is the top
	/// of the stack.
	/// </summary>
	[SerializeField] int index;
	GameObject tempObj;

	void Awake() {
		gameObjects = new GameObject[maxInitializationCount];
		while (index < initializationCount) {
			tempObj = Instantiate(objPrefab);
			gameObjects[index++] = tempObj;
			tempObj.SetActive(false);
		}
	}

	public GameObject Spawn() {
		if (index == 0) {
			tempObj = Instantiate(objPrefab);
			return tempObj;
		}
		// A pooled object destroyed elsewhere tests false here; its slot is skipped by lowering
		// index and trying again, so Spawn still returns a live object.
		if (gameObjects[index - 1]) {
			tempObj = gameObjects[--index];
			tempObj.SetActive(true);
			gameObjects[index] = null;
			return tempObj;
		}
		--index;
		return Spawn();
	}

	public GameObject Spawn(Vector3 position, Quaternion rotation) {
		if (index == 0) {
			tempObj = Instantiate(objPrefab);
			tempObj.transform.SetPositionAndRotation(position, rotation);
			tempObj.SetActive(true);
			return tempObj;
		}
		if (gameObjects[index - 1]) {
			tempObj = gameObjects[--index];
			tempObj.transform.SetPositionAndRotation(position, rotation);
			tempObj.SetActive(true);
			gameObjects[index] = null;
			return tempObj;
		}
		--index;
		return Spawn(position, rotation);
	}

	public void Recycle(GameObject obj) {
		if (index < gameObjects.Length) {
			gameObjects[index++] = obj;
			obj.SetActive(false);
		} else {
			Object.Destroy(obj);
		}
	}
}
