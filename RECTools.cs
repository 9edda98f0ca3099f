/*
 * Key-driven controls: P toggles pause, 1 to 9 set the time scale from 0.1 to 0.9, H toggles the
 * UI camera and A, S, D and F call the AmbientSystem lighting presets.
 */
using UnityEngine;

public class RECTools : MonoBehaviour
{
    private bool isPause;

    public Camera uiCamera;

    private bool isHide;

    public AmbientSystem ambientSystem;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Pause();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetTimeScale(0.1f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetTimeScale(0.2f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetTimeScale(0.3f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SetTimeScale(0.4f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            SetTimeScale(0.5f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            SetTimeScale(0.6f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            SetTimeScale(0.7f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            SetTimeScale(0.8f);
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            SetTimeScale(0.9f);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            Hide();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            ambientSystem.Morning();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            ambientSystem.Noon();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            ambientSystem.Sunset();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            ambientSystem.Night();
        }
    }

    /// <summary>
    /// isPause comes from the last SetTimeScale call, so P after a digit key pauses rather than
    /// resetting to normal speed.
    /// </summary>
    private void Pause()
    {
        if (!isPause)
        {
            SetTimeScale(0f);
        }
        else
        {
            SetTimeScale(1f);
        }
    }

    private void SetTimeScale(float timeScale)
    {
        if (timeScale == 0f)
        {
            isPause = true;
        }
        else
        {
            isPause = false;
        }
        Time.timeScale = timeScale;
        // Scales the physics step with time so physics steps per game second stay constant: 0.02
        // at 1, 0.01 at 0.5.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    /// <summary>
    /// Toggles the UI camera's rendering on and off.
    /// </summary>
    private void Hide()
    {
        if (!isHide)
        {
            isHide = true;
            uiCamera.enabled = false;
        }
        else
        {
            isHide = false;
            uiCamera.enabled = true;
        }
    }
}
