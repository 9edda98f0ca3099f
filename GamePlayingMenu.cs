/*
 * Drives the in-match HUD: short tip and money popups, the poison-gas warning, progress bars and
 * the control, joystick, microphone and chat panels. Each popup is shown by activating its tween's
 * object and restarting the tween, and hidden by deactivating that object again. One weapon-full
 * tip label is shared by three different messages, with its text replaced on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayingMenu : MonoBehaviour {
	[SerializeField] TweenAlpha tips_Reloading_TweenAlpha;
	[SerializeField] TweenAlpha tips_GetItem_TweenAlpha;
	[SerializeField] UILabel tips_GetItem_UILabel;
	[SerializeField] TweenAlpha tips_BackpackWasFull_TweenAlpha;
	[SerializeField] TweenAlpha tips_WeaponWasFull_TweenAlpha;

	[SerializeField] TweenAlpha money_TweenAlpha;
	[SerializeField] TweenScale money_TweenScale;
	[SerializeField] UILabel money_UILabel;

	[SerializeField] TweenAlpha warning_LeaveThePoisonGas_TweenAlpha;
	[SerializeField] UILabelOutLineColor warning_LeaveThePoisonGas_UILabelOutLineColor;

	[SerializeField] GameObject gameTarget;

	public ProgressBarUI healing_ProgressBarUI;
	public ProgressBarUI rescuing_ProgressBarUI;

	[SerializeField] GameObject controlButtons;
	[SerializeField] GameObject humanJoystickController;
	[SerializeField] GameObject microphoneButtons;
	[SerializeField] GameObject chatWindowAndButton;

	/// <summary>
	/// The game target is hidden every time the menu opens, so it never carries over from an
	/// earlier match.
	/// </summary>
	public void OpenMenu() {
		HideGameTarget();
		gameObject.SetActive(true);
	}

	public void CloseMenu() {
		gameObject.SetActive(false);
	}

	public void CloseControlButton() {
		controlButtons.SetActive(false);
	}

	public void CloseHumanJoystickController() {
		humanJoystickController.SetActive(false);
	}

	public void OpenControlButton() {
		controlButtons.SetActive(true);
	}

	public void OpenHumanJoystickController() {
		humanJoystickController.SetActive(true);
	}

	public void CloseMicrophoneButtons() {
		microphoneButtons.SetActive(false);
	}

	public void CloseChatWindowAndButton() {
		chatWindowAndButton.SetActive(false);
	}

	public void GetItem(GameItemName gameItemName) {

	}

	public void WeaponReloading() {
		tips_Reloading_TweenAlpha.gameObject.SetActive(true);
		// Rewinding first lets a repeated call restart the fade from the start instead of resuming
		// a tween that has already finished.
		tips_Reloading_TweenAlpha.ResetToBeginning();
		tips_Reloading_TweenAlpha.Play();
	}

	public void GetMoney() {
		money_TweenAlpha.gameObject.SetActive(true);
		money_TweenAlpha.ResetToBeginning();
		money_TweenAlpha.Play();

		money_TweenScale.gameObject.SetActive(true);
		money_TweenScale.ResetToBeginning();
		money_TweenScale.Play();

		// The label shows whatever PlayerInformation.Money holds at the moment of the call, so the
		// amount has to be updated before this runs.
		money_UILabel.text = PlayerInformation.Money.ToString();
	}

	public void HideGetItemUI() {
		tips_GetItem_TweenAlpha.gameObject.SetActive(false);
	}

	public void HideWeaponReloadingUI() {
		tips_Reloading_TweenAlpha.gameObject.SetActive(false);
	}

	public void HideMoneyUI() {
		money_TweenAlpha.gameObject.SetActive(false);
	}

	public void ShowWarning_LeaveThePoisonGas() {
		warning_LeaveThePoisonGas_TweenAlpha.gameObject.SetActive(true);
		// The outline colour animation keeps running until HideWarning_LeaveThePoisonGas calls
		// Stop, so each Show should be paired with a Hide.
		warning_LeaveThePoisonGas_UILabelOutLineColor.Play();
	}

	public void HideWarning_LeaveThePoisonGas() {
		warning_LeaveThePoisonGas_TweenAlpha.gameObject.SetActive(false);
		warning_LeaveThePoisonGas_UILabelOutLineColor.Stop();
	}

	void ShowGameTarget() {
		gameTarget.SetActive(true);
	}

	void HideGameTarget() {
		gameTarget.SetActive(false);
	}

	public void ShowTipsBackpackWasFull() {
		tips_BackpackWasFull_TweenAlpha.gameObject.SetActive(true);
		tips_BackpackWasFull_TweenAlpha.ResetToBeginning();
		tips_BackpackWasFull_TweenAlpha.PlayForward();
	}

	public void ShowTipsPrimaryWeaponWasFull() {
		tips_WeaponWasFull_TweenAlpha.gameObject.SetActive(true);
		tips_WeaponWasFull_TweenAlpha.ResetToBeginning();
		tips_WeaponWasFull_TweenAlpha.PlayForward();
		// The primary-weapon, secondary-weapon and Molotov tips share this one label, so whichever
		// of them is called last decides the text shown.
		tips_WeaponWasFull_TweenAlpha.GetComponent<UILabel>().text = Localization.Get("Main weapon is full", true);
	}

	public void ShowTipsSecondaryWeaponWasFull() {
		tips_WeaponWasFull_TweenAlpha.gameObject.SetActive(true);
		tips_WeaponWasFull_TweenAlpha.ResetToBeginning();
		tips_WeaponWasFull_TweenAlpha.PlayForward();
		// The text is fetched through Localization.Get by key, so the string shown depends on the
		// active language.
		tips_WeaponWasFull_TweenAlpha.GetComponent<UILabel>().text = Localization.Get("Secondary weapon is full", true);
	}

	public void ShowTipsOnlyOneMolotovCanBeCarried() {
		tips_WeaponWasFull_TweenAlpha.gameObject.SetActive(true);
		tips_WeaponWasFull_TweenAlpha.ResetToBeginning();
		tips_WeaponWasFull_TweenAlpha.PlayForward();
		tips_WeaponWasFull_TweenAlpha.GetComponent<UILabel>().text = Localization.Get("Only one Molotov can be carried", true);
	}

	public void HideShowTipsBackpackWasFull() {
		tips_BackpackWasFull_TweenAlpha.gameObject.SetActive(false);
	}

	/// <summary>
	/// A single hide call serves all three messages that share this label, whichever one is
	/// currently on screen.
	/// </summary>
	public void HideShowTipsWeaponWasFull() {
		tips_WeaponWasFull_TweenAlpha.gameObject.SetActive(false);
	}
}
