/*
 * Plays a positional crash sound when a collision is fast enough and the other collider carries
 * one of four tags.
 */
using UnityEngine;

public class CrashAudioTrigger : MonoBehaviour
{
	[SerializeField]
	private AudioClip crash;

	private bool isLock;

	[SerializeField]
	private float volume = 0.5f;

	[SerializeField]
	private float minDistance = 1f;

	[SerializeField]
	private float maxDistance = 100f;

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > 2f)
		{
			// Volume grows with impact speed. A relative speed of 30 plays at 0.3, and anything at
			// or below 2 stays silent.
			Crash(collision.collider, collision.relativeVelocity.magnitude * 0.01f);
		}
	}

	private void Crash(Collider other, float volume)
	{
		// Colliders with any other tag play nothing.
		switch (other.tag)
		{
		case "Untagged":
		case "CarBody":
		case "Lawn":
		case "Desert":
			AudioManager.PlayAudioClip_OneShot(crash, base.transform.position, minDistance, maxDistance, volume, 1f);
			break;
		}
	}

	private void Unlock()
	{
		isLock = false;
	}
}
