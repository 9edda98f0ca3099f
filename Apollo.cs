/*
 * Runs a landing pod carried under a Human: it plays an opening animation while attached, lands
 * when grounded, then closes, ignites, rises and breaks apart on a timer. Ground detaches it and
 * chains CloseDoor after 20 seconds, Ignition 3.6 seconds later and Launch 0.5 seconds after that;
 * FixedUpdate then accelerates it upward and fades the engine sound. The parameterless Ground also
 * hands the pod's position and rotation to the human's control, while the overload places the pod
 * at given values.
 */
using UnityEngine;

public class Apollo : MonoBehaviour {

    [SerializeField]
    Animation anim;

    [SerializeField]
    BoxCollider boxCollider;

    [SerializeField]
    ParticleSystem[] particleSystems;

    [SerializeField]
    GameObject[] parts;

    [SerializeField]
    AudioSource jetengineAudioSource;

    [HideInInspector]
    public Human human;

    [HideInInspector]
    public bool isGround;

    bool isLaunch;
    float speed;
    float volume;

    bool isPlayJetengineSound;
    bool isStopJetengineSound;

    void Awake()
    {
        if(this.transform.parent != null)
        {
            // The Human is expected three parents up; only the owning client enables the collider.
            human = this.transform.parent.parent.parent.GetComponent<Human>();

            if(human.isMine)
            {
                boxCollider.enabled = true;
            }

            anim.Play("Apollo_open_1");
            Invoke("PlayJetengine", 1);
        }
        else
        {
            // A pod created without a parent removes itself.
            Destroy(this.gameObject);
        }
    }

    public void Ground()
    {
        isGround = true;
        this.transform.parent = null;
        this.transform.localScale = Vector3.one;

        boxCollider.enabled = false;
        anim.Play("Apollo_open_2");
        for(int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Stop();
        }
        Invoke("CloseDoor", 20f);
        human.humanControl.GroundMode_Apollo(transform.position, transform.eulerAngles);
        StopJetengine();
    }

    public void Ground(Vector3 pos, Vector3 ea)
    {
        isGround = true;
        this.transform.parent = null;
        this.transform.localScale = Vector3.one;

        boxCollider.enabled = false;

        this.transform.position = pos;
        this.transform.eulerAngles = ea;

        anim.Play("Apollo_open_2");
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Stop();
        }
        Invoke("CloseDoor", 20f);
        StopJetengine();
    }

    void CloseDoor()
    {
        // Starting at the clip's end with speed -1 plays the opening animation backward, closing
        // the door.
        anim["Apollo_open_2"].time = anim["Apollo_open_2"].clip.length;
        anim["Apollo_open_2"].speed = -1;
        anim.Play("Apollo_open_2");

        Invoke("Ignition", 3.6f);
    }

    void Ignition()
    {
        for(int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
        Invoke("Launch", 0.5f);
        PlayJetengine();
    }

    void Launch()
    {
        isLaunch = true;
    }

    void FixedUpdate()
    {
        if(isLaunch)
        {
            speed += Time.fixedDeltaTime;
            // Speed grows 1 unit per second and caps at 30, reached after 30 seconds of climbing.
            speed = speed > 30 ? 30 : speed;
            // Translate uses local space, so the pod climbs along its own up axis.
            transform.Translate(Vector3.up * speed * Time.fixedDeltaTime);

            if(transform.position.y >= 50f)
            {
                isLaunch = false;
                Explosion();
            }
        }

        if(isPlayJetengineSound)
        {
            // Volume eases toward 1 by a 2×fixedDeltaTime fraction per step and snaps to 1 above
            // 0.99; the stop branch mirrors this toward 0, then stops the source.
            volume = Mathf.Lerp(volume, 1, Time.fixedDeltaTime * 2f);
            if(volume > 0.99f)
            {
                isPlayJetengineSound = false;
                volume = 1;
            }
            jetengineAudioSource.volume = volume;
        }

        if (isStopJetengineSound)
        {
            volume = Mathf.Lerp(volume, 0, Time.fixedDeltaTime * 2f);
            if (volume < 0.01f)
            {
                isStopJetengineSound = false;
                volume = 0;
                jetengineAudioSource.Stop();
            }
            jetengineAudioSource.volume = volume;
        }
    }

    void Explosion()
    {
        for(int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Stop();
        }

        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].transform.parent = null;
            // Each part is detached, given physics and an outward push from the pod's centre, and
            // destroyed 10 seconds later.
            Rigidbody rb = parts[i].AddComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.AddExplosionForce(1000, transform.position, 5);
            Destroy(parts[i], 10);
        }

        StopJetengine();
        Destroy(this.gameObject);
    }

    void PlayJetengine()
    {
        volume = 0;
        isPlayJetengineSound = true;
        // Clearing the stop flag keeps a fade-out in progress from fighting the fade-in.
        isStopJetengineSound = false;
        jetengineAudioSource.Play();
    }

    void StopJetengine()
    {
        isPlayJetengineSound = false;
        isStopJetengineSound = true;
    }
}
