/*
 * Shows a countdown label from a given number of seconds, lowers it by frame time and hides itself
 * at zero; isCN picks the seconds suffix.
 */
using UnityEngine;

public class PoisonGasTimeRemainingMessageUI : MonoBehaviour
{
    [SerializeField]
    private UILabel time_UILabel;

    [SerializeField]
    private bool isCN;

    private float nowTime;

    public void Initialized(float _InitTime)
    {
        // A call while the label is already shown is ignored, so repeated calls do not restart the
        // count.
        if (!base.gameObject.activeSelf)
        {
            nowTime = _InitTime;
            if (isCN)
            {
                time_UILabel.text = GameCommonlyMethod.Format_Time_ss_ms(nowTime) + "秒";
            }
            else
            {
                time_UILabel.text = GameCommonlyMethod.Format_Time_ss_ms(nowTime) + "s";
            }
            base.gameObject.SetActive(value: true);
        }
    }

    private void Update()
    {
        nowTime -= Time.deltaTime;
        // Clamping to 0 makes the equality check below reliable.
        nowTime = ((nowTime < 0f) ? 0f : nowTime);
        if (isCN)
        {
            time_UILabel.text = GameCommonlyMethod.Format_Time_ss_ms(nowTime) + "秒";
        }
        else
        {
            time_UILabel.text = GameCommonlyMethod.Format_Time_ss_ms(nowTime) + "s";
        }
        if (nowTime == 0f)
        {
            base.gameObject.SetActive(value: false);
        }
    }
}
