using UnityEngine;

/// <summary>
/// Activity panel: the mission rows, today's and this week's points, and the chest rewards of the
/// point tiers. Tiers 1 to 5 are the daily chests and 6 to 7 the weekly ones; their money and
/// diamonds are set per tier in rewardMoneys and rewardDiamonds.
/// </summary>
public class ActiveValueMenu : MonoBehaviour
{
    [SerializeField]
    private ActiveValueMission[] activeValueMissions;
    [SerializeField]
    private UILabel todayActiveValue_UILabel;
    [SerializeField]
    private UILabel weekActiveValue_UILabel;

    [SerializeField]
    private GameObject rewards;
    [SerializeField]
    private UILabel rewardMoney_UILabel;
    [SerializeField]
    private UILabel rewardDiamond_UILabel;
    [SerializeField]
    private int[] rewardMoneys = { 200, 400, 600, 800, 1000, 3000, 6000 };
    [SerializeField]
    private int[] rewardDiamonds = { 0, 0, 0, 0, 10, 30, 60 };

    /// <summary>
    /// True while a chest reward is shown; chest claims are ignored until it is closed.
    /// </summary>
    public bool isOpeningRewards;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
        Initialized();
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void Initialized()
    {
        todayActiveValue_UILabel.text = PlayerActiveValueInformation.TodayActiveValue.ToString();
        weekActiveValue_UILabel.text = PlayerActiveValueInformation.WeekActiveValue.ToString();
        for (int i = 0; i < activeValueMissions.Length; i++)
        {
            activeValueMissions[i].UpdateProgress();
        }
    }

    /// <summary>
    /// Credits the tier's chest at once and shows it until CloseRewards.
    /// </summary>
    public void ShowGotRewords(int tier)
    {
        isOpeningRewards = true;

        int money = tier >= 1 && tier <= rewardMoneys.Length ? rewardMoneys[tier - 1] : 0;
        int diamond = tier >= 1 && tier <= rewardDiamonds.Length ? rewardDiamonds[tier - 1] : 0;
        PlayerInformation.Money += money;
        PlayerInformation.Diamond += diamond;

        rewards.SetActive(true);
        rewardMoney_UILabel.text = "+" + money;
        rewardDiamond_UILabel.text = "+" + diamond;
    }

    public void CloseRewards()
    {
        rewards.SetActive(false);
        isOpeningRewards = false;
    }
}
