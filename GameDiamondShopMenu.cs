/*
 * Shows the diamond shop panel and keeps its balances up to date. Opening the panel fills in money
 * and diamonds from PlayerInformation and writes the price labels for eight packs. Each buy button
 * passes the request to the PaySystem method for the matching pack.
 */
using UnityEngine;

public class GameDiamondShopMenu : MonoBehaviour {
	[SerializeField]
	UILabel myMoney_UILabel;
	[SerializeField]
	UILabel myDiamond_UILabel;
	[SerializeField]
	UILabel cash_6_UILabel;
	[SerializeField]
	UILabel cash_18_UILabel;
	[SerializeField]
	UILabel cash_30_UILabel;
	[SerializeField]
	UILabel cash_68_UILabel;
	[SerializeField]
	UILabel cash_128_UILabel;
	[SerializeField]
	UILabel cash_198_UILabel;
	[SerializeField]
	UILabel cash_328_UILabel;
	[SerializeField]
	UILabel cash_648_UILabel;
	[SerializeField]
	PaySystem paySystem;

	public void OpenMenu() {
		gameObject.SetActive(true);
		myMoney_UILabel.text = PlayerInformation.Money.ToString();
		myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();

		// Only the exact language string "English" shows dollar prices; any other language shows
		// yuan prices.
		if (Localization.language == "English") {
			cash_6_UILabel.text = "$0.99";
			cash_18_UILabel.text = "$2.99";
			cash_30_UILabel.text = "$4.99";
			cash_68_UILabel.text = "$9.99";
			cash_128_UILabel.text = "$19.99";
			cash_198_UILabel.text = "$28.99";
			cash_328_UILabel.text = "$49.99";
			cash_648_UILabel.text = "$99.99";
		} else {
			cash_6_UILabel.text = "￥6";
			cash_18_UILabel.text = "￥18";
			cash_30_UILabel.text = "￥30";
			cash_68_UILabel.text = "￥68";
			cash_128_UILabel.text = "￥128";
			cash_198_UILabel.text = "￥198";
			cash_328_UILabel.text = "￥328";
			cash_648_UILabel.text = "￥648";
		}
	}

	public void CloseMenu() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Updates only the two balance labels and leaves the price labels as OpenMenu set them.
	/// </summary>
	public void UpdateUI() {
		myMoney_UILabel.text = PlayerInformation.Money.ToString();
		myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();
	}

	/// <summary>
	/// This menu does not change any balance itself; the purchase is handled entirely by PaySystem.
	/// </summary>
	public void Buy60Diamonds() {
		paySystem.Buy60Diamonds();
	}

	public void Buy180Diamonds() {
		paySystem.Buy180Diamonds();
	}

	public void Buy300Diamonds() {
		paySystem.Buy300Diamonds();
	}

	public void Buy680Diamonds() {
		paySystem.Buy680Diamonds();
	}

	public void Buy1280Diamonds() {
		paySystem.Buy1280Diamonds();
	}

	public void Buy1980Diamonds() {
		paySystem.Buy1980Diamonds();
	}

	public void Buy3280Diamonds() {
		paySystem.Buy3280Diamonds();
	}

	public void Buy6480Diamonds() {
		paySystem.Buy6480Diamonds();
	}

	//購買回傳之後
	void Buy60Diamonds_Succeed() {
	}

	void Buy180Diamonds_Succeed() {
	}

	void Buy300Diamonds_Succeed() {
	}

	void Buy680Diamonds_Succeed() {
	}

	void Buy1280Diamonds_Succeed() {
	}

	void Buy1980Diamonds_Succeed() {
	}

	void Buy3280Diamonds_Succeed() {
	}

	void Buy6480Diamonds_Succeed() {
	}
}
