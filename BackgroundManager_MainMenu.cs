/*
 * After the application pauses, the next frame's Update calls GameTime.Instance.Initialized once.
 */
using UnityEngine;

public class BackgroundManager_MainMenu : MonoBehaviour
{
    private bool needGetNewTime = false;

    void Update()
    {
        if (needGetNewTime)
        {
            needGetNewTime = false;

            GameTime.Instance.Initialized();
        }
    }

    void OnApplicationPause()
    {
        needGetNewTime = true;
    }
}
