using UnityEngine;

/// <summary>
/// Loading bar from 0 to 1. Initialized shows it at a value; the bar then moves toward the target
/// set by SetTargetSliderValue, never backward.
/// </summary>
public class NetworkProgressBarUI : MonoBehaviour
{
    [SerializeField]
    private UISprite progressBar_UISprite;
    [SerializeField]
    private UILabel progress_UILabel;
    /// <summary>
    /// Share of the whole bar filled per second.
    /// </summary>
    [SerializeField]
    private float speed = 1f;

    private float nowValue;
    private float targetValue;

    public void Initialized(float value)
    {
        gameObject.SetActive(true);
        nowValue = value;
        targetValue = value;
        ShowValue();
    }

    public void SetTargetSliderValue(float value)
    {
        if (value > targetValue)
        {
            targetValue = Mathf.Clamp01(value);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (nowValue < targetValue)
        {
            nowValue = Mathf.MoveTowards(nowValue, targetValue, speed * Time.deltaTime);
            ShowValue();
        }
    }

    void ShowValue()
    {
        progressBar_UISprite.fillAmount = nowValue;
        progress_UILabel.text = Mathf.RoundToInt(nowValue * 100) + "%";
    }
}
