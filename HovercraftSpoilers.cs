/*
 * Yaws every spoiler by steer times 45 degrees, so steer 0.5 gives 22.5, and resets X and Z to
 * zero.
 */
using UnityEngine;

public class HovercraftSpoilers : MonoBehaviour {


	[SerializeField]
	private Transform[] spoilers;

	public void UpdateSpoilers(float steer) {

		for (int i = 0; i < spoilers.Length; i++) {
			spoilers[i].localEulerAngles = new Vector3(0f, steer * 45f, 0f);
		}
	}
}
