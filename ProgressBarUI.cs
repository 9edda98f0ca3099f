/*
 * Scales slider1 along x to show progress, either set directly or filled from 0 to 1 over a given
 * time by Update, which then hides the object.
 */
using UnityEngine;

public class ProgressBarUI : MonoBehaviour
{
    [SerializeField]
    private Transform slider1;
    
    bool isAuto;

    float speed;

    [SerializeField]
    private float nowSliderValue1=1;



    public void SetPercent(float percent)
    {

        gameObject.SetActive(true);

        // Stops any auto fill so Update keeps this value.
        isAuto = false;

        nowSliderValue1 = percent;

        slider1.localScale = new Vector3(nowSliderValue1, 1, 1);
    }

    public void SetPercent_Auto(float time)
    {

        gameObject.SetActive(true);

        isAuto = true;

        nowSliderValue1 = 0;

        // Fill rate per second: time 2 gives 0.5, so the bar is full after 2 seconds.
        speed = 1 / time;

        slider1.localScale = new Vector3(nowSliderValue1, 1, 1);
    }

    public void Close()
    {

        gameObject.SetActive(false);

    }


    void Update()
    {

        if (isAuto)
        {
            nowSliderValue1 += Time.deltaTime * speed;

            if (nowSliderValue1 >= 1)
            {
                nowSliderValue1 = 1;

                Close();
            }

            slider1.localScale = new Vector3(nowSliderValue1, 1, 1);
        }
    }
}
