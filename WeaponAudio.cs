/*
 * Plays weapon sounds as one-shot clips attached to this transform through AudioManager. Each
 * reload method schedules a timed series of clip steps with Invoke, and every step plays at the
 * stored volume. Each Stop method cancels the pending steps of its matching series. A volume of 0
 * schedules nothing.
 */
using UnityEngine;

public class WeaponAudio : MonoBehaviour
{
	[SerializeField]
	private AudioClip fire;
	[SerializeField]
	private AudioClip dryFire;
	[SerializeField]
	private AudioClip clipOut;
	[SerializeField]
	private AudioClip clipIn;
	[SerializeField]
	private AudioClip slidePull;
	[SerializeField]
	private AudioClip slideRelease;
	[SerializeField]
	private AudioClip chain;
	private Transform myTransform;
	/// <summary>
	/// Read when each step plays, so starting another reload before one finishes also changes the
	/// volume of its remaining steps.
	/// </summary>
	private float volume;

	private void Start()
	{
		// Cached here and used as the parent of every one-shot clip.
		myTransform = base.transform;
	}

	public void PlayFire()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(fire, myTransform, 2f, 1000f, 0.8f, 1f);
	}

	public void PlayThrowGrenade()
	{
		// Reuses the fire clip with smaller second and third arguments than PlayFire.
		AudioManager.PlayAudioClip_OneShotAsChild(fire, myTransform, 1f, 100f, 0.8f, 1f);
	}

	public void PlayPistolReload(float volume)
	{
		this.volume = volume;
		if (volume != 0f)
		{
			// Five steps one second apart, from 0.5 s to 4.5 s.
			Invoke("PlayDryFire", 0.5f);
			Invoke("PlayClipOut", 1.5f);
			Invoke("PlayClipIn", 2.5f);
			Invoke("PlaySlidePull", 3.5f);
			Invoke("PlaySlideRelease", 4.5f);
		}
	}

	public void StopPistolReload()
	{
		CancelInvoke("PlayDryFire");
		CancelInvoke("PlayClipOut");
		CancelInvoke("PlayClipIn");
		CancelInvoke("PlaySlidePull");
		CancelInvoke("PlaySlideRelease");
	}

	public void PlayMachineGunReload(float volume)
	{
		this.volume = volume;
		if (volume != 0f)
		{
			// The first gap is 1 s and the later gaps are 2 s, so the series runs to 9.5 s and
			// adds the chain clip before the slide steps.
			Invoke("PlayDryFire", 0.5f);
			Invoke("PlayClipOut", 1.5f);
			Invoke("PlayClipIn", 3.5f);
			Invoke("PlayChain", 5.5f);
			Invoke("PlaySlidePull", 7.5f);
			Invoke("PlaySlideRelease", 9.5f);
		}
	}

	public void StopMachineGunReload()
	{
		CancelInvoke("PlayDryFire");
		CancelInvoke("PlayClipOut");
		CancelInvoke("PlayClipIn");
		CancelInvoke("PlayChain");
		CancelInvoke("PlaySlidePull");
		CancelInvoke("PlaySlideRelease");
	}

	public void PlayShotgunReload(float volume)
	{
		this.volume = volume;
		if (volume != 0f)
		{
			// Steps at 0.5, 1, 2 and 3 s, with no slide pull.
			Invoke("PlayDryFire", 0.5f);
			Invoke("PlayClipOut", 1f);
			Invoke("PlayClipIn", 2f);
			Invoke("PlaySlideRelease", 3f);
		}
	}

	public void StopShotgunReload()
	{
		CancelInvoke("PlayDryFire");
		CancelInvoke("PlayClipOut");
		CancelInvoke("PlayClipIn");
		CancelInvoke("PlaySlideRelease");
	}

	public void PlayRPGReload(float volume)
	{
		this.volume = volume;
		if (volume != 0f)
		{
			// A single slide-release step after 0.5 s.
			Invoke("PlaySlideRelease", 0.5f);
		}
	}

	public void StopRPGReload()
	{
		CancelInvoke("PlaySlideRelease");
	}

	private void PlayDryFire()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(dryFire, myTransform, 1f, 50f, volume, 1f);
	}

	private void PlayClipOut()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(clipOut, myTransform, 1f, 50f, volume, 1f);
	}

	private void PlayClipIn()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(clipIn, myTransform, 1f, 50f, volume, 1f);
	}

	private void PlaySlidePull()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(slidePull, myTransform, 1f, 50f, volume, 1f);
	}

	private void PlaySlideRelease()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(slideRelease, myTransform, 1f, 50f, volume, 1f);
	}

	private void PlayChain()
	{
		AudioManager.PlayAudioClip_OneShotAsChild(chain, myTransform, 1f, 50f, volume, 1f);
	}
}
