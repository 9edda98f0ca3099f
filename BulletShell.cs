/*
 * Simulates an ejected shell casing taken from a pool. Each time it is enabled, physics and the
 * collider are turned back on, a check runs every second, and the shell is recycled after five
 * seconds. Once the shell is nearly still, it is frozen and its collider is disabled. A sound
 * plays on its first collision with the ground, road or a car.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour
{
    public Rigidbody myRig;
    public BoxCollider boxCollider;
    public AudioClip bulletShellSound;

    int times = 0;

    bool once = false;

    void OnEnable()
    {
        // Pooled shells are re-enabled many times, so all state is reset here rather than in
        // Start.
        times = 0;
        once = false;
        myRig.isKinematic = false;
        boxCollider.enabled = true;
        InvokeRepeating("CheckVelocity", 1, 1);
        Invoke("Recycle", 5);
    }

    void CheckVelocity()
    {
        times++;
        // A squared speed below 0.01 means a speed under 0.1. At that point the shell is frozen,
        // and it stops colliding until it is next enabled.
        if (myRig.velocity.sqrMagnitude < 0.01)
        {
            myRig.isKinematic = true;
            boxCollider.enabled = false;
            CancelInvoke("CheckVelocity");
        }
    }

    void Recycle()
    {
        // The repeating check is cancelled before pooling, so it does not run on an inactive
        // shell.
        CancelInvoke("CheckVelocity");
        GamePool.bulletShellPool.Recycle(gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the first contact of each activation can play a sound, even if that contact has a
        // tag outside the list.
        if (!once)
        {
            once = true;
            switch (collision.collider.tag)
            {
                case "Untagged":
                case "Road":
                case "CarBody":
                    // Both of the last two arguments are random within the given ranges.
                    AudioManager.PlayAudioClip_OneShot(bulletShellSound, transform.position, 5, 10, Random.Range(0.1f,0.2f), Random.Range(1f, 3.1f));
                    break;
                default: break;
            }
        }
    }
}
