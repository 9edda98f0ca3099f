/*
 * DestroySprayOfWater detaches the object from its parent and destroys it one second later.
 */
using UnityEngine;


public class SprayOfWater : MonoBehaviour
{
	public void Active()
	{

	}
	
	public void DestroySprayOfWater()
	{
		transform.parent = null;
		Destroy(gameObject, 1.0f);
	}
}
