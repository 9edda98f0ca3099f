/*
 * Plays looping menu or game music on one AudioSource and fades between the two. Starting a track
 * while another is playing first fades the current one out through SwitchBGM. Once the volume
 * reaches zero, SwitchBGM calls the same Play method again; that call finds the source stopped,
 * assigns the clip and fades it up. The two fade coroutines cancel each other through the
 * isVolumeUping and isVolumeDowning flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBGM : MonoBehaviour
{
    [SerializeField]
    AudioClip menuBGM;
    [SerializeField]
    AudioClip gameBGM;

    [SerializeField]
    AudioSource myAudioSource;

    /// <summary>
    /// Current fade level, kept apart from the AudioSource so the fades can step it each frame.
    /// </summary>
    float volume;

    [SerializeField]
    bool isVolumeUping = false;
    [SerializeField]
    bool isVolumeDowning = false;

    public delegate void DelegatePlay();

    [Range(0f, 1f), SerializeField]
    float maxVolume = 1.0f;

    void Awake()
    {
        myAudioSource = GetComponent<AudioSource>();
        Invoke("PlayMenuBGM", 0.5f);
    }

    public void Play()
    {
        if (myAudioSource.volume == 0f)
        {
        }
        else
        {
            volume = myAudioSource.volume;
        }
        myAudioSource.loop = true;
        myAudioSource.Play();
    }

    void Pause()
    {
        myAudioSource.Pause();
    }

    public void Stop()
    {
        myAudioSource.Stop();
    }

    public void SwitchBGM(DelegatePlay delegatePlay)
    {
        // Coroutines are started by name so that StopCoroutine with the same name in the other
        // fade can stop them.
        StartCoroutine("VolumeDown", delegatePlay);
    }

    public void PlayMenuBGM()
    {
        if (myAudioSource.isPlaying)
        {
            SwitchBGM(new DelegatePlay(PlayMenuBGM));
        }
        else
        {
            maxVolume = 0.5f;
            StartCoroutine("VolumeUp", maxVolume);
            myAudioSource.clip = menuBGM;
            myAudioSource.loop = true;
            myAudioSource.Play();
        }
    }

    public void PlayGameBGM()
    {
        if (myAudioSource.isPlaying)
        {
            SwitchBGM(new DelegatePlay(PlayGameBGM));
        }
        else
        {
            maxVolume = 0.25f;
            StartCoroutine("VolumeUp", maxVolume);
            myAudioSource.clip = gameBGM;
            myAudioSource.loop = true;
            myAudioSource.Play();
        }
    }

    IEnumerator VolumeUp(float _maxVolume)
    {
        if (isVolumeDowning)
        {
            isVolumeDowning = false;
            StopCoroutine("VolumeDown");
        }
        isVolumeUping = true;
        // Rises by one per second of frame time, so fading the game track from 0 to 0.25 takes
        // about a quarter second; it also stops if a fade-down begins.
        while (volume < _maxVolume)
        {
            volume += Time.deltaTime;
            volume = (volume > _maxVolume) ? _maxVolume : volume;
            myAudioSource.volume = volume;
            yield return null;
            if (isVolumeDowning)
            {
                break;
            }
        }
        isVolumeUping = false;
    }

    IEnumerator VolumeDown(DelegatePlay delegatePlay)
    {
        if (isVolumeUping)
        {
            isVolumeUping = false;
            StopCoroutine("VolumeUp");
        }
        isVolumeDowning = true;
        while (volume > 0f)
        {
            volume -= Time.deltaTime;
            volume = (volume < 0f) ? 0f : volume;
            myAudioSource.volume = volume;
            yield return null;
            if (isVolumeUping)
            {
                break;
            }
        }
        isVolumeDowning = false;
        // Stops and switches track only if no fade-up took over during the fade-down.
        if (!isVolumeUping)
        {
            Stop();
            delegatePlay();
        }
    }
}
