/*
 * Plays one random voice line at a time: each Play method claims the isSpeaking flag, picks a clip
 * from its array, plays it at the world origin after 0.5 seconds and frees the flag once the
 * clip's length has passed. Calls made while a line is pending or playing are dropped.
 */
using UnityEngine;

public class PersonSpeak : MonoBehaviour
{
    [SerializeField]
    AudioClip[] voice_EatSomething;

    [SerializeField]
    AudioClip[] voice_Hurt;

    [SerializeField]
    AudioClip[] voice_Kill;

    [SerializeField]
    AudioClip[] voice_Normal;

    AudioClip nowAudioClip;

    bool isSpeaking;

    void SpeakEnd()
    {
        isSpeaking = false;
    }

    /// <summary>
    /// Cancels a line still in its 0.5-second delay; a line already playing keeps sounding.
    /// </summary>
    public void StopSpeak()
    {
        isSpeaking = false;
        CancelInvoke("DelayPlay");
    }

    public void PlayEatSomething()
    {
        if(!isSpeaking)
        {
            isSpeaking = true;
            // Integer Random.Range excludes the upper bound, so any index up to Length - 1 can be
            // picked; each array needs at least one clip.
            nowAudioClip = voice_EatSomething[Random.Range(0, voice_EatSomething.Length)];
            Invoke("DelayPlay", 0.5f);
        }
    }

    public void PlayHurt()
    {
        if(!isSpeaking)
        {
            isSpeaking = true;
            nowAudioClip = voice_Hurt[Random.Range(0, voice_Hurt.Length)];
            Invoke("DelayPlay", 0.5f);
        }
    }

    public void PlayKill()
    {
        if(!isSpeaking)
        {
            isSpeaking = true;
            nowAudioClip = voice_Kill[Random.Range(0, voice_Kill.Length)];
            Invoke("DelayPlay", 0.5f);
        }
    }

    public void PlayNormal()
    {
        if(!isSpeaking)
        {
            isSpeaking = true;
            nowAudioClip = voice_Normal[Random.Range(0, voice_Normal.Length)];
            Invoke("DelayPlay", 0.5f);
        }
    }

    void DelayPlay()
    {
        AudioSource.PlayClipAtPoint(nowAudioClip, Vector3.zero);
        Invoke("SpeakEnd", nowAudioClip.length);
    }
}
