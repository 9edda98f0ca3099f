/*
 * Counts overlapping water triggers so that the spray effect, looping sound and extra drag start
 * on the first entry and end on the last exit.
 */
using UnityEngine;

public class CarSprayOfWaterTrigger : MonoBehaviour
{
    [SerializeField]
    GameObject sprayOfWater_Prefab;
    [SerializeField]
    AudioClip audioClip2;
    [SerializeField]
    bool dontSlowDownWater;
    int enterCount = 0;
    Transform sprayOfWater;

    bool isPlaying = false;
    AudioController audioController;
    [SerializeField]
    Rigidbody myRig;
    private void OnTriggerEnter()
    {
        // Play runs before the increment and Stop after the decrement, so with two overlapping
        // water volumes only the first entry spawns effects and only the second exit cleans them
        // up.
        Play();
        enterCount++;
    }
    private void OnTriggerExit()
    {
        enterCount--;
        Stop();
    }
    void Play()
    {
        if (enterCount == 0)
        {
            if (!dontSlowDownWater)
            {
                myRig.drag = 3;
            }
            GameObject spObj;
            spObj = Instantiate(sprayOfWater_Prefab, transform.position, transform.rotation);
            sprayOfWater = spObj.transform;
            sprayOfWater.parent = transform;
            audioController = AudioManager.PlayAudioClip_LoopAsChild(audioClip2, transform, 1f, 100, 0.5f, 1).gameObject.AddComponent<AudioController>();
        }
    }
    void Stop()
    {
        if (enterCount == 0)
        {
            if (!dontSlowDownWater)
            {
                myRig.drag = 0.1f;
            }
            sprayOfWater.parent = null;
            // The spray is detached and removed a second later, while the sound object is removed
            // at once.
            Destroy(sprayOfWater.gameObject, 1f);
            Destroy(audioController.gameObject);
        }
    }
}
