/*
 * Fades the volume of the AudioSource on the same GameObject up or down by one unit per second,
 * one frame at a time in coroutines. The two fades exclude each other: starting one stops the
 * other through its stored handle. The flags make a second request for a fade already running do
 * nothing, even with a different target.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour
{
    private AudioSource myAudioSource;

    /// <summary>
    /// Each flag is set while its coroutine runs and cleared when it ends or is stopped by the
    /// opposite fade.
    /// </summary>
    private bool isVolumeUping;
    private bool isVolumeDowning;
    private Coroutine volumeUpCoroutine;
    private Coroutine volumeDownCoroutine;

    void Awake()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    public void VolumeUpToMax(float maxVolume)
    {
        if (isVolumeUping == false)
        {
            volumeUpCoroutine = StartCoroutine(VolumeUpToMax2(maxVolume));
        }
    }

    public void VolumeDownToMin(float minVolume, bool finishedToDestroy)
    {
        if (isVolumeDowning == false)
        {
            volumeDownCoroutine = StartCoroutine(VolumeDownToMin2(minVolume, finishedToDestroy));
        }
    }

    IEnumerator VolumeUpToMax2(float maxVolume)
    {
        if (isVolumeDowning == true)
        {
            // The fade-out is stopped through the handle returned when it was started.
            StopCoroutine(volumeDownCoroutine);
            isVolumeDowning = false;
        }

        float volume = myAudioSource.volume;
        isVolumeUping = true;

        // Rising from 0.2 to 1.0 takes about 0.8 seconds; the last step is clamped so the target
        // is not exceeded.
        while (volume < maxVolume)
        {
            volume += Time.deltaTime;
            volume = volume > maxVolume ? maxVolume : volume;
            myAudioSource.volume = volume;

            yield return null;
        }

        isVolumeUping = false;
    }

    IEnumerator VolumeDownToMin2(float minVolume, bool finishedToDestroy)
    {
        if (isVolumeUping == true)
        {
            StopCoroutine(volumeUpCoroutine);
            isVolumeUping = false;
        }

        float volume = myAudioSource.volume;
        isVolumeDowning = true;

        while (volume > 0 && volume > minVolume)
        {
            volume -= Time.deltaTime;
            volume = volume < minVolume ? minVolume : volume;
            myAudioSource.volume = volume;

            yield return null;
        }

        isVolumeDowning = false;

        // With finishedToDestroy the whole GameObject is removed once the fade reaches its floor.
        if (finishedToDestroy)
        {
            Destroy(gameObject);
        }
    }
}
