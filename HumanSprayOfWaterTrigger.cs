/*
 * Counts overlapping water triggers and keeps humanControl.inWater true while any overlap; Play
 * checks before the increment and Stop after the decrement, so only the first entry sets it and
 * only the last exit clears it.
 */
using UnityEngine;

public class HumanSprayOfWaterTrigger : MonoBehaviour
{
	[SerializeField] GameObject sprayOfWater_Prefab;
	private int enterCount = 0;
	private Transform sprayOfWater;
	bool isPlaying = false;
	[SerializeField] AudioClip audioClip2;
	AudioController audioController;

	[SerializeField] HumanControl humanControl;

	public void Reset() {
		enterCount = 0;
		humanControl.inWater = false;
	}

	void OnTriggerEnter() {
		Play ();

		enterCount += 1;
	}

	void OnTriggerExit() {
		enterCount -= 1;

		Stop ();
	}

	void Play() {
		if (enterCount == 0) {
			humanControl.inWater = true;
		}
	}

	void Stop() {
		if (enterCount == 0) {
			humanControl.inWater = false;
		}
	}
}
