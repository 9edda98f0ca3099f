/*
 * Spawns and culls cloud prefabs around a camera at a fixed height. Initialized starts two
 * repeating jobs: InstantiateCloud every half second, which adds a cloud in a ring around the
 * camera while under maxCount, and CheckDistance every second, which destroys clouds beyond
 * destroyDistance. PersetCloud and the PersetInstantiateCloud overloads place clouds near the
 * camera or a given point without a count cap. All paths share the clouds list, which
 * DestroyAllCloud empties before stopping both jobs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudSystem : MonoBehaviour
{
	[SerializeField]
	private GameObject[] cloudPrefabs;

	[SerializeField]
	private Transform gameCamera;

	[SerializeField]
	private int maxCount;

	private List<Transform> clouds = new List<Transform>();

	[SerializeField]
	private float persetInstantiateDistance = 90f;

	[SerializeField]
	private Vector2 instantiateDistance = new Vector2(90f, 300f);

	[SerializeField]
	private float intervalDistance = 70f;

	[SerializeField]
	private float height = 40f;

	[SerializeField]
	private float destroyDistance = 200f;

	[SerializeField]
	private bool isRandomRotation = true;

	/// <summary>
	/// Tint passed to every spawned cloud through Cloud.Active.
	/// </summary>
	[SerializeField]
	public Color cloudColor = new Color(1f, 1f, 1f, 1f);

	public void Initialized()
	{
		// Spawning starts after 0.5 seconds and culling after 1 second, then each repeats at its
		// own interval.
		InvokeRepeating("InstantiateCloud", 0.5f, 0.5f);
		InvokeRepeating("CheckDistance", 1f, 1f);
	}

	public void PersetCloud()
	{
		// Integer Random.Range excludes the upper bound, so this makes 1 to 3 attempts. Any
		// attempt can be rejected for spacing.
		int tryCount = Random.Range(1, 4);
		for (int i = 0; i < tryCount; i++)
		{
			PersetInstantiateCloud();
		}
	}

	public void PersetInstantiateCloud()
	{
		// The float range includes both ends, so with the default 90 each axis offset falls
		// between -90 and 91 around the camera.
		Vector3 position = new Vector3(Random.Range(0f - persetInstantiateDistance, persetInstantiateDistance + 1f), height, Random.Range(0f - persetInstantiateDistance, persetInstantiateDistance + 1f)) + gameCamera.position;
		position.y = height;
		for (int i = 0; i < clouds.Count; i++)
		{
			// A candidate is dropped if its squared distance to any existing cloud is below
			// intervalDistance.
			if ((clouds[i].position - position).sqrMagnitude < intervalDistance)
			{
				return;
			}
		}
		// Every spawn path shifts the final position 30 units down on x and z after the spacing
		// check.
		position.x -= 30f;
		position.z -= 30f;
		// Yaw is a whole number from 0 to 359 when random rotation is on, otherwise 0.
		GameObject obj = Object.Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)], position, Quaternion.Euler(new Vector3(0f, isRandomRotation ? Random.Range(0, 360) : 0, 0f)));
		Cloud cloud = obj.GetComponent<Cloud>();
		cloud.Active(2f, cloudColor);
		clouds.Add(obj.transform);
	}

	public void PersetInstantiateCloud(Vector3 instantiatePosition)
	{
		// Same as the camera version but centred on the given point. It also skips the maxCount
		// check.
		Vector3 position = new Vector3(Random.Range(0f - persetInstantiateDistance, persetInstantiateDistance + 1f), height, Random.Range(0f - persetInstantiateDistance, persetInstantiateDistance + 1f)) + instantiatePosition;
		position.y = height;
		for (int i = 0; i < clouds.Count; i++)
		{
			if ((clouds[i].position - position).sqrMagnitude < intervalDistance)
			{
				return;
			}
		}
		position.x -= 30f;
		position.z -= 30f;
		GameObject obj = Object.Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)], position, Quaternion.Euler(new Vector3(0f, isRandomRotation ? Random.Range(0, 360) : 0, 0f)));
		Cloud cloud = obj.GetComponent<Cloud>();
		cloud.Active(2f, cloudColor);
		clouds.Add(obj.transform);
	}

	public void InstantiateCloud()
	{
		// Only this repeating path respects maxCount.
		if (clouds.Count >= maxCount)
		{
			return;
		}
		// The offset comes from MyRandom.BetweenTwoSpheresRandomPoint2D with the x and y of
		// instantiateDistance as its two bounds, then y is forced to height.
		Vector3 position = MyRandom.BetweenTwoSpheresRandomPoint2D(instantiateDistance.x, instantiateDistance.y) + gameCamera.position;
		position.y = height;
		for (int i = 0; i < clouds.Count; i++)
		{
			if ((clouds[i].position - position).sqrMagnitude < intervalDistance)
			{
				return;
			}
		}
		position.x -= 30f;
		position.z -= 30f;
		GameObject obj = Object.Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)], position, Quaternion.Euler(new Vector3(0f, isRandomRotation ? Random.Range(0, 360) : 0, 0f)));
		Cloud cloud = obj.GetComponent<Cloud>();
		cloud.Active(2f, cloudColor);
		clouds.Add(obj.transform);
	}

	private void CheckDistance()
	{
		// Walking backwards lets RemoveAt run without skipping the next element.
		for (int i = clouds.Count - 1; i >= 0; i--)
		{
			// Squared distances are compared, so the default 200 becomes 40000.
			if ((clouds[i].position - gameCamera.position).sqrMagnitude > destroyDistance * destroyDistance)
			{
				Object.Destroy(clouds[i].gameObject);
				clouds.RemoveAt(i);
			}
		}
	}

	public void DestroyAllCloud()
	{
		for (int i = 0; i < clouds.Count; i++)
		{
			Object.Destroy(clouds[i].gameObject);
		}
		clouds.Clear();
		CancelInvoke("CheckDistance");
		CancelInvoke("InstantiateCloud");
		// In battlefield mode the spawner survives with an empty list and no repeating jobs. Other
		// modes destroy it.
		if (GameManager.gameMode != GameMode.BattlefieldMode)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
