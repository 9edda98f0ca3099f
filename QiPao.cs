/*
 * Plays the particle effect while a Car with id 0 is inside the trigger and stops it when it
 * leaves.
 */
using UnityEngine;

public class QiPao : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem particleSystem;

    private void OnTriggerEnter(Collider other)
    {
        // Any entering collider must have an attached Rigidbody carrying a Car.
        if (other.attachedRigidbody.GetComponent<Car>().id == 0)
        {
            particleSystem.Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody.GetComponent<Car>().id == 0)
        {
            particleSystem.Stop();
        }
    }
}
