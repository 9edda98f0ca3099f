/*
 * Shows the player's lifetime statistics panel and lets it be shared as a screenshot. OpenMenu
 * activates the panel and refills every label from PlayerInformation each time, so the figures are
 * current when the panel is reopened. The rank level picks both the badge sprite and a
 * localization key for the rank title. Sharing swaps to the screenshot layout, captures at the end
 * of the frame, restores the layout and then calls the share method for the chosen platform
 * without a reward callback.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 0414

public class GamePersonalDataMenu : MonoBehaviour
{
	[SerializeField]
	private UISprite rankingTexture_UISprite;
	[SerializeField]
	private UILabel ranking_UILabel;
	[SerializeField]
	private UILabel score_UILabel;
	[SerializeField]
	private UILabel playedCount_UILabel;
	[SerializeField]
	private UILabel totalChiJiCount_UILabel;
	[SerializeField]
	private UILabel totalKills_UILabel;
	[SerializeField]
	private UILabel winRatio_UILabel;
	[SerializeField]
	private UILabel totalDamage_UILabel;
	[SerializeField]
	private UILabel killsDeath_UILabel;
	[SerializeField]
	private UILabel mostKills_UILabel;
	[SerializeField]
	private UILabel playedTime_UILabel;
	[SerializeField]
	private UILabel totalRescues_UILabel;
	[SerializeField]
	private UILabel totalHeals_UILabel;
	[SerializeField]
	private UILabel meanSurvivalTime_UILabel;

	[SerializeField]
	private GameObject openWhenScreenshot;
	[SerializeField]
	private GameObject closeWhenScreenshot;

	[SerializeField]
	private ShareSystem shareSystem;
	
	[SerializeField]
	private GameObject sharePlatformWindow;

	public void OpenMenu()
	{
		gameObject.SetActive(true);

		ShowData();
	}

	public void CloseMenu()
	{
		gameObject.SetActive(false);
	}

	void ShowData()
	{
		// MakePixelPerfect resizes the widget to the new sprite's native size after the name is
		// swapped.
		rankingTexture_UISprite.spriteName = LevelToRankUIName(PlayerInformation.Level);
		rankingTexture_UISprite.MakePixelPerfect();

		ranking_UILabel.text = Localization.Get(LevelToName(PlayerInformation.Level), true);
		// Shown as (current total score / score needed for the next level).
		score_UILabel.text = "(" + PlayerInformation.TotalScore + "/" + PlayerInformation.GetNextLevelScore(PlayerInformation.Level) + ")";
		playedCount_UILabel.text = PlayerInformation.TotalPlayCount.ToString();
		totalChiJiCount_UILabel.text = PlayerInformation.TotalChiJiCount.ToString();
		totalKills_UILabel.text = PlayerInformation.TotalKills.ToString();
		// The conditional yields a float, so the division is floating-point and a zero play count
		// divides by 1 instead; 3 wins in 8 plays gives 0.375 × 100, shown as 37.50%.
		winRatio_UILabel.text = Localization.Get ("Win Ratio：", true)+ (PlayerInformation.TotalChiJiCount / (PlayerInformation.TotalPlayCount == 0 ? 1f : PlayerInformation.TotalPlayCount) * 100).ToString("f2") + "%";
		totalDamage_UILabel.text = Localization.Get ("Total Damage：", true) + PlayerInformation.TotalDamage;
		// Same zero guard for deaths: 10 kills and 4 deaths show 2.50, while 10 kills and no
		// deaths show 10.00.
		killsDeath_UILabel.text = Localization.Get ("K/D Ratio：", true) + (PlayerInformation.TotalKills / (PlayerInformation.TotalDeath == 0 ? 1f : PlayerInformation.TotalDeath)).ToString("f2"); 
		mostKills_UILabel.text = Localization.Get ("Most Kills：", true) + PlayerInformation.MostKills;
		// The total is divided by 60 and rounded up, so 125 shows as 3.
		playedTime_UILabel.text = Localization.Get ("Time Played：", true)+ Mathf.CeilToInt(PlayerInformation.TotalTimePlayed / 60f) + Localization.Get ("min", true);
		totalRescues_UILabel.text = Localization.Get ("Total Rescues：", true)+ PlayerInformation.TotalRescues;
		totalHeals_UILabel.text = Localization.Get ("Total Heals：", true)+ PlayerInformation.TotalHeals;
		// Averages the time per match, rounded up: 600 over 4 plays is 2.5 and shows as 3. With no
		// plays it shows 0, which also avoids dividing by zero.
		meanSurvivalTime_UILabel.text = Localization.Get ("Mean Survival Time：", true)+ (PlayerInformation.TotalPlayCount == 0 ? 0 : Mathf.CeilToInt(PlayerInformation.TotalTimePlayed / 60f / PlayerInformation.TotalPlayCount)) + Localization.Get ("min", true);
	}

	/// <summary>
	/// Maps levels 1 to 7 to badge sprite names; any other level leaves the name empty.
	/// </summary>
	string LevelToRankUIName(int level)
	{
		string spriteName = string.Empty;

		switch (level)
		{
		case 1:
			spriteName = "Rank_Bronze_Big";
			break;
		case 2:
			spriteName = "Rank_Silver_Big";
			break;
		case 3:
			spriteName = "Rank_Gold_Big";
			break;
		case 4:
			spriteName = "Rank_Platinum_Big";
			break;
		case 5:
			spriteName = "Rank_Diamond_Big";
			break;
		case 6:
			spriteName = "Rank_Master_Big";
			break;
        case 7:
            spriteName = "Rank_KingOfSurvival_Big";
            break;
		}

		return spriteName;
	}

	/// <summary>
	/// Returns a localization key for the rank title rather than display text; levels outside 1 to
	/// 7 give an empty key.
	/// </summary>
	string LevelToName(int level)
	{
		string name = string.Empty;

		switch (level)
		{
		case 1:
			name = "Bronze";
			break;
		case 2:
			name = "Silver";
			break;
		case 3:
			name = "Gold";
			break;
		case 4:
			name = "Platinum";
			break;
		case 5:
			name = "Diamond";
			break;
		case 6:
			name = "Master";
			break;
        case 7:
            name = "King Of Survival";
            break;
		}
		
		return name;
	}

	public void OpenSharePlatformWindow()
	{
		sharePlatformWindow.SetActive(true);
	}
	
	public void ShareResult_Wechat()
	{
		StartCoroutine(Screenshot(1));
	}
	
	public void ShareResult_WechatMoments()
	{
		StartCoroutine(Screenshot(2));
	}
	
	public void ShareResult_QQ()
	{
		StartCoroutine(Screenshot(3));
	}
	
	public void ShareResult_Qzone()
	{
		StartCoroutine(Screenshot(4));
	}
	
	public void ShareResult_Facebook()
	{
		StartCoroutine(Screenshot(5));
	}
	
	public void ShareResult_Twitter()
	{
		StartCoroutine(Screenshot(6));
	}
	
	public void ShareResult_Instagram()
	{
		StartCoroutine(Screenshot(7));
	}
	
	public void ShareResult_Whatsapp()
	{
		StartCoroutine(Screenshot(8));
	}
	
	/// <summary>
	/// Each share call here receives null, so sharing this panel passes no reward callback.
	/// </summary>
	IEnumerator Screenshot(int type)
	{
		openWhenScreenshot.SetActive(true);
		closeWhenScreenshot.SetActive(false);
		sharePlatformWindow.SetActive(false);

		yield return new WaitForEndOfFrame();
		// The share call below waits until this capture coroutine has finished.
		yield return StartCoroutine(GameCommonlyMethod.CaptureScreenshot(
			"Screenshot.png"));
		
		openWhenScreenshot.SetActive(false);
		closeWhenScreenshot.SetActive(true);

		switch (type)
		{
		case 1:
			shareSystem.Share_WeChat_SharePersonalData_MyBattleResult(null);
			break;
		case 2:
			shareSystem.Share_WeChatMoments_SharePersonalData_MyBattleResult(null);
			break;
		case 3:
			shareSystem.Share_QQ_SharePersonalData_MyBattleResult(null);
			break;
		case 4:
			shareSystem.Share_Qzone_SharePersonalData_MyBattleResult(null);
			break;
		case 5:
			shareSystem.Share_Facebook_SharePersonalData_MyBattleResult(null);
			break;
		case 6:
			shareSystem.Share_Twitter_SharePersonalData_MyBattleResult(null);
			break;
		case 7:
			shareSystem.Share_Instagram_SharePersonalData_MyBattleResult(null);
			break;
		case 8:
			shareSystem.Share_WhatsApp_SharePersonalData_MyBattleResult(null);
			break;
		}
	}
}
