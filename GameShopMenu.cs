/*
 * Hosts the shop, with three tabs for characters, parachutes and pets plus a separate diamond
 * shop. Opening is refused with a message until network time has been synced; otherwise the main
 * menu is closed and the characters tab is shown. Each tab method closes the other two before
 * opening its own, so only one tab is visible at a time.
 */
using UnityEngine;

public class GameShopMenu : MonoBehaviour {
	[SerializeField] MessageWindow messageWindow;
	[SerializeField] GameMainMenu gameMainMenu;
	[SerializeField] CharactersShopMenu charactersShopMenu;
	[SerializeField] ParachutesShopMenu parachutesShopMenu;
	[SerializeField] PetsShopMenu petsShopMenu;
	[SerializeField] GameDiamondShopMenu gameDiamondShopMenu;
	[SerializeField] GameObject parachuteButton;
	[SerializeField] GameObject petButton;
	[SerializeField] TweenPosition cameraTweenPosition;
	[SerializeField] TweenRotation myCharacterTweenRotation;

	public void OpenMenu() {
		// The shop can only open once network time has synced; until then the player gets a
		// message and the main menu stays open.
		if (GameTime.Instance.isSyncNetworkTime) {
			gameMainMenu.CloseMenu();
			gameObject.SetActive(true);
			charactersShopMenu.OpenMenu();
		} else {
			messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait", true));
		}
	}

	public void CloseMenu() {
		gameObject.SetActive(false);
		charactersShopMenu.CloseMenu();
		parachutesShopMenu.CloseMenu();
		petsShopMenu.CloseMenu();
	}

	public void OpenCharactersShopMenu() {
		parachutesShopMenu.CloseMenu();
		petsShopMenu.CloseMenu();
		charactersShopMenu.OpenMenu();
	}

	public void OpenParachutesShopMenu() {
		charactersShopMenu.CloseMenu();
		petsShopMenu.CloseMenu();
		parachutesShopMenu.OpenMenu();
	}

	public void OpenPetsShopMenu() {
		charactersShopMenu.CloseMenu();
		parachutesShopMenu.CloseMenu();
		petsShopMenu.OpenMenu();
	}

	public void OpenDiamondShopMenu() {
		gameDiamondShopMenu.OpenMenu();
		// CloseMenu runs after the diamond shop is opened and hides this menu and all three tabs,
		// but it does not close the diamond shop itself.
		CloseMenu();
	}
}
