/*
 * Drives a radial reload indicator that drains from full to empty over the given time and then
 * hides itself.
 */
using UnityEngine;

public class ReloadingUI : NGUIGameObject {

    [SerializeField]
    private UISprite uiSprite;

    [SerializeField]
    private float value = 1f;

    private bool isAuto;

    private float speed;

    private float startTime;
    private float time;

    private Vector3 showUIPosition;

    public void SetPercent_Auto(float _time)
    {
        startTime = Time.time;
        time = _time;

        Show();

        this.isAuto = true;

        value = 1f;

        speed = 1f / time;

        uiSprite.fillAmount = value;
    }


    void Update()
    {
        if (isAuto)
        {
            // This equals 1 minus elapsed/time: with time 2 s, after 0.5 s it gives (2 - 0.5) *
            // 0.5 = 0.75.
            value = ((time - (Time.time - startTime))) * speed;

            // isAuto stays set after hiding, so later frames keep writing 0 until the next
            // SetPercent_Auto.
            if (value < 0)
            {
                value = 0;

                Hide();
            }
            uiSprite.fillAmount = value;
        }
    }
}
