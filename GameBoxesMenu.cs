using System;
using UnityEngine;

/// <summary>
/// The three box slots of BoxesSystem. A box opens for free once its level's wait has passed since
/// it arrived; before that it can be opened at once for diamonds through UnlockBoxByDiamondWindows.
/// Waits, rewards and the price of the remaining time are set per level (index 0 is level 1).
/// </summary>
public class GameBoxesMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject[] boxes;
    [SerializeField]
    private UISprite[] box_UISprites;
    [SerializeField]
    private UILabel[] time_UILabels;
    [SerializeField]
    private GameObject redPoint;
    [SerializeField]
    private UnlockBoxByDiamondWindows unlockBoxByDiamondWindows;

    [SerializeField]
    private GameObject rewards;
    [SerializeField]
    private UILabel rewardMoney_UILabel;
    [SerializeField]
    private UILabel rewardDiamond_UILabel;

    [SerializeField]
    private int[] openSeconds = { 3600, 10800, 28800, 43200 };
    [SerializeField]
    private int[] rewardMoneys = { 100, 300, 800, 2000 };
    [SerializeField]
    private int[] rewardDiamonds = { 0, 5, 10, 30 };
    /// <summary>
    /// Waiting time one diamond buys; the price is rounded up.
    /// </summary>
    [SerializeField]
    private int secondsPerDiamond = 600;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
        CheckBox();
        InvokeRepeating("CheckBox", 1f, 1f);
    }

    public void CloseMenu()
    {
        CancelInvoke("CheckBox");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows each slot's box and its remaining wait, and the red point when a box can be opened.
    /// Needs the synced clock.
    /// </summary>
    public void CheckBox()
    {
        if (!GameTime.Instance.isSyncNetworkTime)
        {
            return;
        }
        bool canOpenBox = false;
        for (int i = 0; i < boxes.Length; i++)
        {
            int level = GetBoxLevel(i + 1);
            boxes[i].SetActive(level > 0);
            if (level > 0)
            {
                box_UISprites[i].spriteName = "Box" + level;
                int remainingSeconds = GetRemainingSeconds(i + 1);
                if (remainingSeconds <= 0)
                {
                    canOpenBox = true;
                    time_UILabels[i].text = Localization.Get("Open");
                }
                else
                {
                    time_UILabels[i].text = TimeSpan.FromSeconds(remainingSeconds).ToString(@"hh\:mm\:ss");
                }
            }
        }
        redPoint.SetActive(canOpenBox);
    }

    public void ClickBox1()
    {
        ClickBox(1);
    }

    public void ClickBox2()
    {
        ClickBox(2);
    }

    public void ClickBox3()
    {
        ClickBox(3);
    }

    /// <summary>
    /// A ready box opens; a waiting one offers to open now for diamonds.
    /// </summary>
    void ClickBox(int boxNum)
    {
        if (!GameTime.Instance.isSyncNetworkTime || GetBoxLevel(boxNum) == 0)
        {
            return;
        }
        int remainingSeconds = GetRemainingSeconds(boxNum);
        if (remainingSeconds <= 0)
        {
            OpenBox(boxNum);
        }
        else
        {
            unlockBoxByDiamondWindows.OpenMenu(Mathf.CeilToInt(remainingSeconds / (float)secondsPerDiamond), boxNum);
        }
    }

    public void Box1Open()
    {
        OpenBox(1);
    }

    public void Box2Open()
    {
        OpenBox(2);
    }

    public void Box3Open()
    {
        OpenBox(3);
    }

    /// <summary>
    /// Credits the box's reward and empties its slot.
    /// </summary>
    void OpenBox(int boxNum)
    {
        int level = GetBoxLevel(boxNum);
        if (level == 0)
        {
            return;
        }

        string[] boxesData = BoxesSystem.GetBoxesData().Split('/');
        boxesData[boxNum - 1] = "0|";
        BoxesSystem.SetBoxedData(string.Join("/", boxesData));

        int money = level <= rewardMoneys.Length ? rewardMoneys[level - 1] : 0;
        int diamond = level <= rewardDiamonds.Length ? rewardDiamonds[level - 1] : 0;
        PlayerInformation.Money += money;
        PlayerInformation.Diamond += diamond;

        rewards.SetActive(true);
        rewardMoney_UILabel.text = "+" + money;
        rewardDiamond_UILabel.text = "+" + diamond;

        CheckBox();
    }

    public void CloseRewards()
    {
        rewards.SetActive(false);
    }

    int GetBoxLevel(int boxNum)
    {
        int level;
        int.TryParse(BoxesSystem.GetBoxesData().Split('/')[boxNum - 1].Split('|')[0], out level);
        return level;
    }

    int GetRemainingSeconds(int boxNum)
    {
        string[] box = BoxesSystem.GetBoxesData().Split('/')[boxNum - 1].Split('|');
        int level = GetBoxLevel(boxNum);
        int waitSeconds = level >= 1 && level <= openSeconds.Length ? openSeconds[level - 1] : 0;
        int passedSeconds = TimeTools.GetTheLastDateTimeToTargetDateTimePassedSecond(GameTime.Instance.NowTime(), TimeTools.StringToDateTime(box[1]));
        return waitSeconds - passedSeconds;
    }
}
