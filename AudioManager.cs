/*
 * Static helpers that play a clip by creating a new GameObject with its own AudioSource and
 * returning that source so callers can change it further. The one-shot variants destroy that
 * object after the clip's length. The looping variant leaves removal to the caller, and the 2D
 * variant schedules none.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    //播放一个声音剪辑，并启动它的位置
    public static AudioSource PlayAudioClip_OneShot(AudioClip clip, Vector3 position, float minDistance, float maxDistance, float volume, float pitch = 1.0f)
    {
        GameObject oneShotAudio = new GameObject("One shot audio");
        oneShotAudio.transform.position = position;
        AudioSource aSource = oneShotAudio.AddComponent<AudioSource>();
        aSource.clip = clip;
        aSource.minDistance = minDistance;
        aSource.maxDistance = maxDistance;
        aSource.volume = volume;
        aSource.pitch = pitch;

        // A blend of 1 makes the sound fully 3D, so minDistance and maxDistance set how it fades
        // with distance.
        aSource.spatialBlend = 1.0f;

        aSource.Play();

        // The object lives clip.length seconds from this call.
        Destroy(oneShotAudio, clip.length);

        return aSource;
    }

    public static AudioSource PlayAudioClip_OneShotAsChild(AudioClip clip, Transform father, float minDistance, float maxDistance, float volume, float pitch = 1.0f)
    {
        // Unity's bool conversion also treats a destroyed Transform as false, so nothing is
        // created and null is returned.
        if (father)
        {
            GameObject oneShotAudio = new GameObject("One shot audio");
            oneShotAudio.transform.position = father.position;
            // Parenting makes the sound follow the father and be destroyed with it.
            oneShotAudio.transform.parent = father;
            AudioSource aSource = oneShotAudio.AddComponent<AudioSource>();
            aSource.clip = clip;
            aSource.minDistance = minDistance;
            aSource.maxDistance = maxDistance;
            aSource.volume = volume;
            aSource.pitch = pitch;

            aSource.spatialBlend = 1.0f;

            aSource.Play();

            Destroy(oneShotAudio, clip.length);

            return aSource;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Loops until the caller stops or destroys it, or until the father is destroyed; no timed
    /// Destroy is set.
    /// </summary>
    public static AudioSource PlayAudioClip_LoopAsChild(AudioClip clip, Transform father, float minDistance, float maxDistance, float volume, float pitch = 1.0f)
    {
        if (father)
        {
            GameObject oneShotAudio = new GameObject("One shot audio");
            oneShotAudio.transform.position = father.position;
            oneShotAudio.transform.parent = father;
            AudioSource aSource = oneShotAudio.AddComponent<AudioSource>();
            aSource.clip = clip;
            aSource.minDistance = minDistance;
            aSource.maxDistance = maxDistance;
            aSource.volume = volume;
            aSource.pitch = pitch;
            aSource.loop = true;

            aSource.spatialBlend = 1.0f;

            aSource.Play();

            return aSource;
        }
        else
        {
            return null;
        }
    }

    public static AudioSource PlayAudioClip_2D(AudioClip clip, float volume)
    {
        GameObject oneShotAudio = new GameObject("One shot audio");
        AudioSource aSource = oneShotAudio.AddComponent<AudioSource>();
        aSource.clip = clip;
        aSource.volume = volume;

        // A blend of 0 plays the clip without positional falloff; no Destroy is scheduled, so the
        // object stays after playback unless the caller removes it.
        aSource.spatialBlend = 0.0f;

        aSource.Play();

        return aSource;
    }
}
