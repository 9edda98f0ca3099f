/*
 * Plays a vehicle's sound effects from serialized clips. Most events fire one-shot clips through
 * AudioManager, either attached to the car's transform so they follow it, or left at its current
 * position. The brake, engine and breathing loops are kept in fields so later calls can adjust or
 * stop them. Calls must come in order: PlayEngineSound before SetEngineSound or StopEngineSound,
 * and PlayBrake before PlayBrakeStop, because those fields are only assigned by the play methods.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip carEngineStart;
    [SerializeField]
    private AudioClip carEngine;
    [SerializeField]
    private AudioClip carBrake;
    [SerializeField]
    private AudioClip carCrash;
    [SerializeField]
    private AudioClip carExplosion;

    [SerializeField]
    private AudioClip getItem;
    [SerializeField]
    private AudioClip getWeapon;

    [SerializeField]
    private AudioClip breathe;
    [SerializeField]
    private AudioClip beenPoison;

    [SerializeField]
    private AudioClip fellIntoWater;
    [SerializeField]
    private AudioClip bubbling;

    /// <summary>
    /// Looping sources kept for later control. brake_AudioSource is a component added to this
    /// GameObject; the other two are returned by AudioManager.
    /// </summary>
    private AudioSource engine_AudioSource, brake_AudioSource, breathe_AudioSource;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void PlayBrake()
    {
        // Created on the first call and then reused, so calling PlayBrake every frame adds no
        // further AudioSource components.
        if (!brake_AudioSource)
        {
            brake_AudioSource = gameObject.AddComponent<AudioSource>();
            brake_AudioSource.clip = carBrake;
            brake_AudioSource.loop = true;
            brake_AudioSource.minDistance = 1;
            brake_AudioSource.volume = 0.2f;
        }
        // Play only when idle, since calling Play on a source that is already playing restarts the
        // looped clip from the beginning.
        if (!brake_AudioSource.isPlaying)
        {
            brake_AudioSource.Play();
        }
    }

    public void PlayEngineSound()
    {
        // Each call overwrites the stored reference, so StopEngineSound only reaches the most
        // recently started engine loop.
        engine_AudioSource = AudioManager.PlayAudioClip_LoopAsChild(carEngine, transform, 1, 10, 0.5f, 1);
    }
    public void SetEngineSound(float pitch)
    {
        engine_AudioSource.pitch = pitch;
    }
    public void StopEngineSound()
    {
        if (engine_AudioSource.gameObject)
        {
            Destroy(engine_AudioSource.gameObject);
        }
    }
    public void PlayBrakeStop()
    {
        // Stop keeps the component and its settings, so the next PlayBrake resumes with the same
        // source.
        brake_AudioSource.Stop();
    }

    public void PlayEngineStart()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(carEngineStart, transform, 1, 10, 0.2f, 1);
    }

    public void PlayCrash()
    {
        AudioManager.PlayAudioClip_OneShot(carCrash, transform.position, 1, 100, 0.2f, 1);
    }
    public void PlayExplosion()
    {
        AudioManager.PlayAudioClip_OneShot(carExplosion, transform.position, 10, 500, 1, 1);
    }

    public void PlayGetItem()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(getItem, transform, 1, 5, 0.5f, 1);
    }
    public void PlayGetWeapon()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(getWeapon, transform, 1, 5, 0.5f, 1);
    }

    public void PlayBreathe()
    {
        // A destroyed source compares as false in Unity, so after StopBreathe the next call starts
        // a fresh loop instead of being skipped.
        if (!breathe_AudioSource)
        {
            breathe_AudioSource = AudioManager.PlayAudioClip_LoopAsChild(breathe, transform, 1 ,5, 1, 1);
        }
    }
    public void StopBreathe()
    {
        if (breathe_AudioSource)
        {
            Destroy(breathe_AudioSource.gameObject);
        }
    }

    public void PlayBeenPoison()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(beenPoison, transform, 1, 30, 0.5f, 1);
    }

    public void PlayFellIntoWater()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(fellIntoWater, transform, 1, 30, 1, 1);
    }

    public void PlayBubbling()
    {
        AudioManager.PlayAudioClip_OneShotAsChild(bubbling, transform, 1, 5, 1, 1);
    }

    
}
