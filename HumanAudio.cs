/*
 * Plays a character's sound effects through AudioManager: one-shot clips for pickups, falling into
 * water, hits and drinking, plus two looping sources for footsteps and bandaging that paired play
 * and stop calls start and end. Flags keep repeated play or stop calls from restarting or
 * re-stopping a loop.
 */
using System;
using UnityEngine;

public class HumanAudio : MonoBehaviour
{
    [SerializeField]
    AudioClip getItem, getWeapon, footsteps, fellIntoWater, beHit, drink, bandage;
    AudioSource footsteps_AudioSource;
    bool isPlayingFootsteps;
    AudioSource bandage_AudioSource;
    bool isPlayingBandage;

    void Awake()
    {
        // Registers itself with the Human two levels up the hierarchy.
        transform.parent.parent.GetComponent<Human>().humanAudio = this;
    }

    public void PlayGetItem()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(getItem, transform, 1, 5, 0.5f, 1f);
    }

    public void PlayGetWeapon()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(getWeapon, transform, 1, 5, 0.5f, 1f);
    }

    public void PlayFellIntoWater()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(fellIntoWater, transform, 1, 10, 1f, 1f);
    }

    public void PlayFootsteps(bool isMine)
    {
        if (isPlayingFootsteps == false)
        {
            isPlayingFootsteps = true;
            // The footsteps source is created once on the Human root, then paused and resumed; the
            // local player's copy gets the values 1, 10 and 0.3 instead of 15, 100 and 1.
            if (!footsteps_AudioSource)
            {
                footsteps_AudioSource = AudioManager.PlayAudioClip_LoopAsChild(footsteps, transform.parent.parent, isMine == true ? 1 : 15f, isMine == true ? 10f : 100f, isMine == true ? 0.3f : 1f, 1f);
            }
            else
            {
                footsteps_AudioSource.Play();
            }
        }
    }

    public void StopFootsteps()
    {
        if (isPlayingFootsteps == true)
        {
            isPlayingFootsteps = false;
            if (footsteps_AudioSource)
                footsteps_AudioSource.Pause();
        }
    }

    public void PlayBeHit()
    {
        // The last two arguments are each picked between 0.8 and 1, so repeated hits do not sound
        // identical.
        AudioManager.PlayAudioClip_OneShot(beHit, transform.position, 1f, 100f, 
            UnityEngine.Random.Range(0.8f, 1f), 
            UnityEngine.Random.Range(0.8f, 1f));
    }

    public void PlayDrink()
    {
        AudioManager.PlayAudioClip_OneShot(drink, transform.position, 1f, 100f, 0.5f, 3f);
    }

    public void PlayBandage()
    {
        if (isPlayingBandage == false)
        {
            isPlayingBandage = true;
            if (!bandage_AudioSource)
            {
                bandage_AudioSource = AudioManager.PlayAudioClip_LoopAsChild(bandage, transform.parent.parent, 0.5f, 30f, 1f, 1f);
            }
            else
            {
                bandage_AudioSource.Play();
            }
        }
    }

    public void StopBandage()
    {
        if (isPlayingBandage == true)
        {
            isPlayingBandage = false;
            // Unlike footsteps, the bandage source is destroyed, so the next PlayBandage sees the
            // destroyed reference as false and builds a new one.
            if (bandage_AudioSource)
                Destroy(bandage_AudioSource.gameObject);
        }
    }
}
