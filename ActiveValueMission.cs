/*
 * Turns one daily or weekly mission entry into a row that shows either a progress label or a claim
 * button, and grants that mission's reward when it is claimed. All mission state lives in static
 * fields of PlayerActiveValueInformation, which UpdateProgress only reads and GetActiveValue
 * writes. Point missions raise the daily and weekly point totals, and those totals in turn unlock
 * the chest tiers handled by other rows of the same class. GetActiveValue ends by calling the
 * menu's Initialized, so the changed state reaches the display within the same call.
 */
using UnityEngine;

/// <summary>
/// Drives one mission row. It shows either a progress label or a claim button, then grants the
/// reward for its activeValueType on claim.
/// </summary>
public class ActiveValueMission : MonoBehaviour {
	
	
	/// <summary>
	/// Shown for unfinished and finished missions, and holds either a "(current/target)" count or
	/// the localized completed text.
	/// </summary>
	public UILabel progress_UILabel;
	/// <summary>
	/// Shown only while the mission is finished but not yet claimed.
	/// </summary>
	public GameObject getActiveValueButton;

	/// <summary>
	/// Selects which state fields this row reads and writes. A value with no case in either switch
	/// gives a blank row, and a claim on it only refreshes the menu.
	/// </summary>
	public ActiveValueType activeValueType;

	/// <summary>
	/// Must be assigned before any claim, because GetActiveValue always calls Initialized on it,
	/// and the chest tiers also read isOpeningRewards and call ShowGotRewords.
	/// </summary>
	public ActiveValueMenu activeValueMenu;
	
	/// <summary>
	/// Only toggles widgets and sets label text, so it can be called any number of times. It has to
	/// run again after the state changes for the row to show the new values.
	/// </summary>
	public void UpdateProgress(){

		// Both widgets are hidden first so that each branch below turns on at most one of them. An
		// unexpected state value leaves the row blank.
		progress_UILabel.gameObject.SetActive(false);
		getActiveValueButton.SetActive(false);

		// The cases follow three patterns: a three-state flag, a claimed flag tested against a
		// running counter or total, and the login flag on its own.
		switch(activeValueType){

		// This class never moves these three-state flags from 0 to 1. It only reads that value and
		// writes 2 on claim.
		case ActiveValueType.IsShareGameToday :

			// Single-event missions use a three-state flag. 0 means not achieved yet, 1 means
			// achieved and waiting to be claimed, and 2 means already claimed.
			switch(PlayerActiveValueInformation.IsShareGameToday_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				// The count text is a fixed string and does not go through Localization.
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				// Only the completed text is localized, and every mission row uses the same
				// "COMPLETED" key.
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			// A flag value outside 0, 1 and 2 leaves both widgets hidden, because both were turned
			// off at the top.
			default:
				break;
			}
			
			break;

		case ActiveValueType.IsGetPlayWithFriendsOneTimes :
			
			// Counter missions keep a separate claimed flag, where 0 means unclaimed. Whether they
			// can be claimed is worked out here from the running counter, not from the flag.
			if(PlayerActiveValueInformation.IsGetPlayWithFriendsOneTimes_ActiveValue==0){
				// The same PlayWithFriendsTimes counter feeds both the one-time and the three-time
				// missions. With a counter of 2, the one-time row shows its button while the
				// three-time row reads "(2/3)".
				if(PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue>=1){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(0/1)";
				}
			}else{
				// Any nonzero flag counts as claimed here. GetActiveValue sets it to 1.
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsGetPlayWithFriendsThreeTimes :
			
			if(PlayerActiveValueInformation.IsGetPlayWithFriendsThreeTimes_ActiveValue==0){
				if(PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue>=3){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					// Shows the raw counter, so a count of 1 reads "(1/3)".
					progress_UILabel.text = "(" + PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue + "/3)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsKill5EnemiesInOneGame :

			// Uses the same three-state pattern as the share mission. A claim moves the flag from
			// 1 to 2.
			switch(PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.SurvivalTimeMoreThan25MinutesToday :
			
			// Unlike the other counter missions, GetActiveValue sets this claimed flag to 2. That
			// still reads as completed, because only 0 is tested here.
			if(PlayerActiveValueInformation.SurvivalTimeMoreThan25MinutesToday_ActiveValue==0){
				// The survival time is counted in seconds, so the target is 60*25 = 1500.
				if(PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue>=(60*25)){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					// The minutes shown are rounded up, so 61 seconds reads as "(2/25)" and 1499
					// seconds reads as "(25/25)" while the button is still hidden.
					progress_UILabel.text = "(" + Mathf.CeilToInt(PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue/60f) + "/25)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsCompleteAGameBetween11To15 :

			switch(PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.IsCompleteAGameBetween16To22 :

			switch(PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.PoisonEnemyAndLose15HealthAtATime :

			switch(PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.ACritDamageTo100Damage :

			switch(PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.KnockDownEnemy50MetersAway :

			switch(PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.ReducesEnemyMovementSpeedBy60Percent :

			switch(PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue){
			case 0:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = "(0/1)";
				break;
			case 1:
				getActiveValueButton.SetActive(true);
				break;
			case 2:
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
				break;
			default:
				break;
			}
			
			break;

		case ActiveValueType.IsGet50KillsByToday :
			
			if(PlayerActiveValueInformation.IsGet50KillsByToday_ActiveValue==0){
				// Below the target the raw count is shown, so 37 kills today reads "(37/50)". At
				// 50 or more the button appears instead.
				if(PlayerActiveValueInformation.TodayKills_ActiveValue>=50){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.TodayKills_ActiveValue + "/50)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsGet750PoisonDamageByToday :
			
			if(PlayerActiveValueInformation.IsGet750PoisonDamageByToday_ActiveValue==0){
				// Follows the same pattern with the poison damage total, so 300 reads "(300/750)".
				if(PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue>=750){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue + "/750)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsGet500BurningDamageByToday :
			
			if(PlayerActiveValueInformation.IsGet500BurningDamageByToday_ActiveValue==0){
				if(PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue>=500){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue + "/500)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsGet5000CritDamageByToday :
			
			if(PlayerActiveValueInformation.IsGet5000CritDamageByToday_ActiveValue==0){
				// Totals are compared with >=, so reaching exactly 5000 already makes the row
				// claimable.
				if(PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue>=5000){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue + "/5000)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.IsGetLogin:

			// Login needs no progress, so it can be claimed as soon as it is unclaimed.
			if(PlayerActiveValueInformation.IsGetLogin_ActiveValue==0){
				// No progress label is shown for login, only the button or the completed text.
				getActiveValueButton.SetActive(true);
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;


		case ActiveValueType.ActiveValue600ByWeek :

			if(PlayerActiveValueInformation.IsGetActiveValue600ByWeek_ActiveValue==0){
				// Both weekly tiers compare the same WeekActiveValue total. At 650 points, the 600
				// tier shows its button while the 1200 tier reads "(650/1200)".
				if(PlayerActiveValueInformation.WeekActiveValue>=600){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.WeekActiveValue + "/600)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;
			
		case ActiveValueType.ActiveValue1200ByWeek :
			
			if(PlayerActiveValueInformation.IsGetActiveValue1200ByWeek_ActiveValue==0){
				if(PlayerActiveValueInformation.WeekActiveValue>=1200){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
					progress_UILabel.text = "(" + PlayerActiveValueInformation.WeekActiveValue + "/1200)";
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.ActiveValue30ByToday :
			
			if(PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue==0){
				// The daily and weekly point tiers compare the accumulated points that claims in
				// GetActiveValue add to.
				if(PlayerActiveValueInformation.TodayActiveValue>=30){
					// All five daily tiers read the same TodayActiveValue. With 45 points, the 30
					// tier shows its button, while the 60, 90, 120 and 150 tiers keep only their
					// label visible.
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.ActiveValue60ByToday :
			
			if(PlayerActiveValueInformation.IsGetActiveValue60ByToday_ActiveValue==0){
				if(PlayerActiveValueInformation.TodayActiveValue>=60){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.ActiveValue90ByToday :
			
			if(PlayerActiveValueInformation.IsGetActiveValue90ByToday_ActiveValue==0){
				if(PlayerActiveValueInformation.TodayActiveValue>=90){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.ActiveValue120ByToday :
			
			if(PlayerActiveValueInformation.IsGetActiveValue120ByToday_ActiveValue==0){
				if(PlayerActiveValueInformation.TodayActiveValue>=120){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;

		case ActiveValueType.ActiveValue150ByToday :
			
			if(PlayerActiveValueInformation.IsGetActiveValue150ByToday_ActiveValue==0){
				if(PlayerActiveValueInformation.TodayActiveValue>=150){
					getActiveValueButton.SetActive(true);
				}else{
					progress_UILabel.gameObject.SetActive(true);
				}
			}else{
				progress_UILabel.gameObject.SetActive(true);
				progress_UILabel.text = Localization.Get("COMPLETED");
			}
			
			break;
		}
		
	}
	
	/// <summary>
	/// Claims the reward for this row. Point missions add to the daily and weekly totals, and chest
	/// tiers open a reward display. The menu is refreshed afterwards.
	/// </summary>
	public void GetActiveValue(){

		// Point missions check neither the flag nor the progress here. The thresholds are tested
		// only in UpdateProgress, which decides whether the claim button is visible.
		switch(activeValueType){

		case ActiveValueType.IsShareGameToday:
			// Every point mission adds the same amount to both totals, so one claim advances the
			// daily chests and the weekly chests alike. Sharing (20), logging in (5) and 50 kills
			// (20) together give 45 points, which is enough for the 30 tier.
			PlayerActiveValueInformation.TodayActiveValue += 20;
			PlayerActiveValueInformation.WeekActiveValue += 20;
			// 2 is the claimed value of the three-state flags that UpdateProgress reads.
			PlayerActiveValueInformation.IsShareGameToday_ActiveValue = 2;
			break;
			
		case ActiveValueType.IsGetPlayWithFriendsOneTimes:
			PlayerActiveValueInformation.TodayActiveValue += 5;
			PlayerActiveValueInformation.WeekActiveValue += 5;
			// Counter missions mark their claim with 1 instead. UpdateProgress treats any nonzero
			// flag of these as completed.
			PlayerActiveValueInformation.IsGetPlayWithFriendsOneTimes_ActiveValue = 1;
			break;
			
		case ActiveValueType.IsGetPlayWithFriendsThreeTimes:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.IsGetPlayWithFriendsThreeTimes_ActiveValue = 1;
			break;
			
		case ActiveValueType.IsKill5EnemiesInOneGame:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue = 2;
			break;
			
		case ActiveValueType.SurvivalTimeMoreThan25MinutesToday:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			// Set to 2 like the three-state flags. This still reads as completed, because
			// UpdateProgress only tests for 0.
			PlayerActiveValueInformation.SurvivalTimeMoreThan25MinutesToday_ActiveValue = 2;
			break;
			
		case ActiveValueType.IsCompleteAGameBetween11To15:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue = 2;
			break;
			
		case ActiveValueType.IsCompleteAGameBetween16To22:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue = 2;
			break;
			
		case ActiveValueType.PoisonEnemyAndLose15HealthAtATime:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue = 2;
			break;
			
		case ActiveValueType.ACritDamageTo100Damage:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue = 2;
			break;
			
		case ActiveValueType.KnockDownEnemy50MetersAway:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue = 2;
			break;
			
		case ActiveValueType.ReducesEnemyMovementSpeedBy60Percent:
			PlayerActiveValueInformation.TodayActiveValue += 15;
			PlayerActiveValueInformation.WeekActiveValue += 15;
			PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue = 2;
			break;
			
		case ActiveValueType.IsGet50KillsByToday:
			// Each of the four daily total missions grants 20 points, the same as sharing.
			PlayerActiveValueInformation.TodayActiveValue += 20;
			PlayerActiveValueInformation.WeekActiveValue += 20;
			PlayerActiveValueInformation.IsGet50KillsByToday_ActiveValue = 1;
			break;
		case ActiveValueType.IsGet750PoisonDamageByToday:
			PlayerActiveValueInformation.TodayActiveValue += 20;
			PlayerActiveValueInformation.WeekActiveValue += 20;
			PlayerActiveValueInformation.IsGet750PoisonDamageByToday_ActiveValue = 1;
			break;
		case ActiveValueType.IsGet500BurningDamageByToday:
			PlayerActiveValueInformation.TodayActiveValue += 20;
			PlayerActiveValueInformation.WeekActiveValue += 20;
			PlayerActiveValueInformation.IsGet500BurningDamageByToday_ActiveValue = 1;
			break;
		case ActiveValueType.IsGet5000CritDamageByToday:
			PlayerActiveValueInformation.TodayActiveValue += 20;
			PlayerActiveValueInformation.WeekActiveValue += 20;
			PlayerActiveValueInformation.IsGet5000CritDamageByToday_ActiveValue = 1;
			break;
		case ActiveValueType.IsGetLogin:
			// Login gives 5 points, the same as the one-time play-with-friends mission.
			PlayerActiveValueInformation.TodayActiveValue += 5;
			PlayerActiveValueInformation.WeekActiveValue += 5;
			PlayerActiveValueInformation.IsGetLogin_ActiveValue = 1;
			break;
			
		case ActiveValueType.ActiveValue30ByToday:
			// While a chest is still being shown, another claim is ignored. The flag stays 0, so
			// the tier can still be claimed later.
			if(activeValueMenu.isOpeningRewards==false){
				// Chest tiers add no points. The flag is set before ShowGotRewords is called, so
				// the tier is already marked as claimed in the state the refresh below reads.
				PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue = 1;
				// Tiers are numbered 1 to 5 for the daily chests (30 to 150 points) and 6 to 7 for
				// the weekly chests (600 and 1200).
				activeValueMenu.ShowGotRewords(1);
			}
			break;
		case ActiveValueType.ActiveValue60ByToday:
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue60ByToday_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(2);
			}
			break;
		case ActiveValueType.ActiveValue90ByToday:
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue90ByToday_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(3);
			}
			break;
		case ActiveValueType.ActiveValue120ByToday:
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue120ByToday_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(4);
			}
			break;
		case ActiveValueType.ActiveValue150ByToday:
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue150ByToday_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(5);
			}
			break;
			
		case ActiveValueType.ActiveValue600ByWeek:
			// Weekly tiers use the same isOpeningRewards guard as the daily ones. A weekly claim
			// made while a chest is showing therefore changes nothing but still triggers the
			// refresh.
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue600ByWeek_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(6);
			}
			break;
		case ActiveValueType.ActiveValue1200ByWeek:
			if(activeValueMenu.isOpeningRewards==false){
				PlayerActiveValueInformation.IsGetActiveValue1200ByWeek_ActiveValue = 1;
				activeValueMenu.ShowGotRewords(7);
			}
			break;
		}
		// Runs after every claim, including an ignored chest claim, so all rows are redrawn from
		// the updated values.
		activeValueMenu.Initialized();
	}
	
}
