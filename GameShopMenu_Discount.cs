/*
 * Runs a discount-bundle screen with five bundles. Opening it requires the network time to be
 * synced; it hides the main menu and scene decorations and shows the bundle chosen in the lDrag
 * carousel. LateUpdate polls the carousel index and, when it changes, redraws the name, the price,
 * the VIP badge and the refund text, with the shared height field chaining their vertical
 * positions. Pay sends the current index to one grant method, which adds fixed coins and diamonds
 * plus half the value of bundle items already held, but only on the first purchase. It then marks
 * the items held, raises VIP, saves flags and refreshes the balances. CloseMenu restores the
 * scene, then runs a stored callback or reopens the main menu.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameShopMenu_Discount : MonoBehaviour
{
	[SerializeField] private MessageWindow messageWindow;
	[SerializeField] private GameMainMenu gameMainMenu;
	[SerializeField] private GameObject shopDiscount;
	[SerializeField] private ShareSystem shareSystem;

	[SerializeField] private LDrag lDrag;
	/// <summary>
	/// Indexed by nowIndex, so entries 0 to 4 must follow the same order as the switch cases in
	/// Pay, Vip and CalculateReturnMoneyAndDiamonds.
	/// </summary>
	[SerializeField] private ShopDiscountInfo[] shopDiscountInfos;
	[SerializeField] private GameObject teamCharacters;
	[SerializeField] private TeammateInfoUI myTeammateInfoUI;
	/// <summary>
	/// Mirrors lDrag.nowIndex; it is copied over in LateUpdate and then drives every index-based
	/// switch in this class.
	/// </summary>
	public int nowIndex;

	[SerializeField] private UILabel name_UILabel;
	[SerializeField] private UILabel vip_CN_UILabel;
	[SerializeField] private UILabel vip_EN_UILabel;
	[SerializeField] private UILabel returnMondyAndDiamond_UILabel;
	[SerializeField] private UISprite vip_UISprite;
	[SerializeField] private UILabel cash_UILabel;

	[SerializeField] private UILabel myMoney_UILabel;
	[SerializeField] private UILabel myDiamond_UILabel;
	[SerializeField] private GameObject car;
	[SerializeField] private GameObject partical_Light;
	/// <summary>
	/// Set by OpenMenu_CallBack and cleared by OpenMenu. CloseMenu invokes it at most once, then
	/// nulls it.
	/// </summary>
	private System.Action CallBack;
	/// <summary>
	/// Running vertical offset for the side labels. UpdateUIsInfo seeds it from the name label, Vip
	/// adds half the VIP label's height, and CalculateReturnMoneyAndDiamonds places the refund
	/// label at the result.
	/// </summary>
	private int height;

	public void OpenMenu()
	{
		// Without synced time nothing is opened or hidden; the player only sees the localized wait
		// message.
		if (GameTime.Instance.isSyncNetworkTime)
		{
			// Clearing any leftover callback makes CloseMenu fall back to reopening the main menu.
			CallBack = null;
			gameMainMenu.CloseMenu();
			base.gameObject.SetActive(true);
			UpdateUI();
			// Draws whatever nowIndex already holds, which may be the index from the last visit
			// until LateUpdate sees lDrag report a different one.
			UpdateUIsInfo();
			shopDiscount.SetActive(true);
			teamCharacters.SetActive(false);
			car.SetActive(false);
			partical_Light.SetActive(false);
		}
		else
		{
			messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait", true));
		}
	}

	/// <summary>
	/// Same sequence as OpenMenu, except the given action is kept so that CloseMenu runs it instead
	/// of reopening the main menu.
	/// </summary>
	public void OpenMenu_CallBack(System.Action _CallBack)
	{
		if (GameTime.Instance.isSyncNetworkTime)
		{
			CallBack = _CallBack;
			gameMainMenu.CloseMenu();
			base.gameObject.SetActive(true);
			UpdateUI();
			UpdateUIsInfo();
			shopDiscount.SetActive(true);
			teamCharacters.SetActive(false);
			car.SetActive(false);
			partical_Light.SetActive(false);
		}
		else
		{
			messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait", true));
		}
	}

	public void CloseMenu()
	{
		base.gameObject.SetActive(false);
		shopDiscount.SetActive(false);
		teamCharacters.SetActive(true);
		car.SetActive(true);
		partical_Light.SetActive(true);
		// A stored callback replaces reopening the main menu. It is cleared after it runs, so a
		// later close without a new callback reopens the main menu.
		if (CallBack != null)
		{
			CallBack();
			CallBack = null;
		}
		else
		{
			gameMainMenu.OpenMenu();
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so an index change that lDrag makes during
	/// Update is picked up in the same frame. Redrawing happens only on a change, not every frame.
	/// </summary>
	private void LateUpdate()
	{
		if (lDrag.nowIndex != nowIndex)
		{
			nowIndex = lDrag.nowIndex;
			UpdateUIsInfo();
		}
	}

	private void UpdateUIsInfo()
	{
		// Localized bundle names may contain a literal backslash followed by n. Replacing that
		// two-character sequence with a real newline lets the label wrap.
		name_UILabel.text = Localization.Get(shopDiscountInfos[nowIndex].shopDiscountName, true).Replace("\\n", "\n");
		// NGUI markup: [s] strikes through the original diamond price in white, and the discounted
		// price follows on the next line in green.
		cash_UILabel.text = "[ffffff][s]" + shopDiscountInfos[nowIndex].originalDiamond + "[/s]\n[00FF21FF]" + shopDiscountInfos[nowIndex].nowDiamond;
		// Example: a name label 200 units tall gives height 50, so the VIP label is placed at y =
		// -50.
		height = name_UILabel.height / 4;
		// Must run before CalculateReturnMoneyAndDiamonds, because Vip advances height, and the
		// refund label position is read from it.
		Vip();
		CalculateReturnMoneyAndDiamonds();
	}

	private void UpdateUI()
	{
		myMoney_UILabel.text = PlayerInformation.Money.ToString();
		myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();
		myTeammateInfoUI.SetPlayer(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, PlayerInformation.VipLv, myTeammateInfoUI.isReady);
	}

	/// <summary>
	/// Index 0 and 1 go to the bundles whose grant methods have no balance check; 2, 3 and 4 go to
	/// the ones gated on 980, 600 and 300 diamonds. Any other index does nothing.
	/// </summary>
	public void Pay()
	{
		switch (nowIndex)
		{
			case 0:
				Buy98_20180323();
				break;
			
			case 1:
				Buy60_20180323();
				break;
			
			case 2:
				Buy98_20180213();
				break;
			
			case 3:
				Buy60_20180213();
				break;

			case 4:
				Buy30_20180213();
				break;
		}
	}

	private void Vip()
	{
		// The badge matches the VipLv floor set by the grant method for the same index: 3 for
		// indices 0 and 2, 2 for indices 1 and 3, 1 for index 4.
		switch (nowIndex)
		{
			case 0:
				vip_UISprite.spriteName = "VIP3";
				break;
			
			case 1:
				vip_UISprite.spriteName = "VIP2";
				break;
			
			case 2:
				vip_UISprite.spriteName = "VIP3";
				break;
			
			case 3:
				vip_UISprite.spriteName = "VIP2";
				break;

			case 4:
				vip_UISprite.spriteName = "VIP1";
				break;
		}
		// Only the exact value "English" selects the EN label; every other language uses the CN
		// label.
		if (Localization.language == "English")
		{
			vip_EN_UILabel.gameObject.SetActive(true);
			vip_CN_UILabel.gameObject.SetActive(false);
			// Example continued: with height 50 and an EN label 60 tall, this label sits at y =
			// -50, and height becomes 50 + 30 = 80 for the refund label.
			vip_EN_UILabel.transform.localPosition = new Vector3(320, -height, 0);
			height += vip_EN_UILabel.height / 2;
		}
		else
		{
			vip_EN_UILabel.gameObject.SetActive(false);
			vip_CN_UILabel.gameObject.SetActive(true);
			vip_CN_UILabel.transform.localPosition = new Vector3(320, -height, 0);
			height += vip_CN_UILabel.height / 2;
		}
	}

	/// <summary>
	/// Preview of the refund shown under each bundle. For each index it repeats the same items and
	/// amounts as the matching grant method, so a change to one must be made in both places.
	/// </summary>
	private void CalculateReturnMoneyAndDiamonds()
	{
		int returnMoney = 0;
		int returnDiamond = 0;
		string itemStr = string.Empty;
		// Uses the height left by Vip, so this label sits below the VIP label.
		returnMondyAndDiamond_UILabel.transform.localPosition = new Vector3(320, -height, 0);
		switch (nowIndex)
		{
			case 0:
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 400;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 400;
				}
				// Pets and parachutes pay out in steps by status "1", "2" or "3"; any other status
				// adds nothing. Characters count only at status "3".
				itemStr = PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 300;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 600;
				}
				itemStr = PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 300;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 600;
				}
				itemStr = PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 60;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 300;
				}
				itemStr = PlayerInformation.GetOwnParachutes().Split('/')[2].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 300;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 600;
				}
				// Integer halving. Example: characters 12 and 14 at "3" and pet 0 at "2" give 400
				// + 400 + 300 = 1100 diamonds before halving, 550 shown.
				returnMoney /= 2;
				returnDiamond /= 2;
				if (Localization.language == "English")
				{
					// A stored 0, the default when the key is missing, means this bundle's grant
					// has not been paid yet. Once the flag is set, the label only reads
					// "(Purchased)".
					if (ObscuredPrefs.GetInt("IsBuy98_20180323", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "Return coins of owned items：" + returnMoney + "\nReturn diamonds of owned items：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(Purchased)";
					}
				}
				else
				{
					if (ObscuredPrefs.GetInt("IsBuy98_20180323", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "返还已拥有商品金钱：" + returnMoney + "\n返还已拥有商品钻石：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(已购买)";
					}
				}
				break;
			
			case 1:
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 400;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 400;
				}
				itemStr = PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 300;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 600;
				}
				itemStr = PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0];
				if (itemStr == "1")
				{
					returnDiamond += 60;
				}
				else if (itemStr == "2")
				{
					returnDiamond += 120;
				}
				else if (itemStr == "3")
				{
					returnDiamond += 300;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				if (Localization.language == "English")
				{
					if (ObscuredPrefs.GetInt("IsBuy60_20180323", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "Return coins of owned items：" + returnMoney + "\nReturn diamonds of owned items：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(Purchased)";
					}
				}
				else
				{
					if (ObscuredPrefs.GetInt("IsBuy60_20180323", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "返还已拥有商品金钱：" + returnMoney + "\n返还已拥有商品钻石：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(已购买)";
					}
				}
				break;
			
			case 2:
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[7].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[8].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				if (Localization.language == "English")
				{
					if (ObscuredPrefs.GetInt("IsBuy98_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "Return coins of owned items：" + returnMoney + "\nReturn diamonds of owned items：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(Purchased)";
					}
				}
				else
				{
					if (ObscuredPrefs.GetInt("IsBuy98_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "返还已拥有商品金钱：" + returnMoney + "\n返还已拥有商品钻石：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(已购买)";
					}
				}
				break;
			
			case 3:
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				if (Localization.language == "English")
				{
					if (ObscuredPrefs.GetInt("IsBuy60_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "Return coins of owned items：" + returnMoney + "\nReturn diamonds of owned items：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(Purchased)";
					}
				}
				else
				{
					if (ObscuredPrefs.GetInt("IsBuy60_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "返还已拥有商品金钱：" + returnMoney + "\n返还已拥有商品钻石：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(已购买)";
					}
				}
				break;

			case 4:
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				if (Localization.language == "English")
				{
					if (ObscuredPrefs.GetInt("IsBuy30_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "Return coins of owned items：" + returnMoney + "\nReturn diamonds of owned items：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(Purchased)";
					}
				}
				else
				{
					if (ObscuredPrefs.GetInt("IsBuy30_20180213", 0) == 0)
					{
						returnMondyAndDiamond_UILabel.text = "返还已拥有商品金钱：" + returnMoney + "\n返还已拥有商品钻石：" + returnDiamond;
					}
					else
					{
						returnMondyAndDiamond_UILabel.text = "(已购买)";
					}
				}
				break;
		}
	}

	/// <summary>
	/// Grant for bundle index 4. It proceeds only when the diamond balance is at least 300;
	/// otherwise it returns silently with no message.
	/// </summary>
	private void Buy30_20180213()
	{
		if (PlayerInformation.Diamond >= 300)
		{
			// Coins and diamonds are added only while this bundle's flag is 0. Repeat calls skip
			// the payout but still rewrite ownership, VIP and flags.
			if (ObscuredPrefs.GetInt("IsBuy30_20180213", 0) == 0)
			{
				// The refund is worked out from the statuses before the SetOwnCharacters calls
				// below overwrite them to "3". Reversing the order would turn the refund into a
				// flat maximum.
				int returnMoney = 0;
				int returnDiamond = 0;
				string itemStr = string.Empty;
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				// Example: characters 4 and 10 both held give 2000 + 4444 coins and 20 + 250
				// diamonds.
				PlayerInformation.Money += 2000 + returnMoney;
				PlayerInformation.Diamond += 20 + returnDiamond;
			}
			// Sets entry 4 to status "3" with an empty field 1, and carries over field 2 of the
			// current entry. The entry must already have at least three fields.
			PlayerInformation.SetOwnCharacters(4, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(10, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(11, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[2]);
			// Only raises VIP; a player already above level 1 keeps their level.
			if (PlayerInformation.VipLv < 1)
			{
				PlayerInformation.VipLv = 1;
			}
			// The bundle flag makes later calls skip the payout. RemoveAD is set as well, and Save
			// writes both.
			ObscuredPrefs.SetInt("IsBuy30_20180213", 1);
			ObscuredPrefs.SetInt("RemoveAD", 1);
			ObscuredPrefs.Save();
			if (Localization.language == "English")
			{
				// Finds the message window by tag instead of through the serialized field, so a
				// GameObject tagged MessageWindow with that component must exist in the scene.
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("Purchase Succeed");
			}
			else
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("购买成功");
			}
			// Refreshes only the balances and player info. The refund label still shows the old
			// amounts until UpdateUIsInfo runs again, after an index change or a reopen.
			UpdateUI();
		}
	}

	/// <summary>
	/// Grant for bundle index 3, gated on at least 600 diamonds. On the first purchase it adds 6000
	/// coins and 100 diamonds plus the halved refund for characters 4, 6, 9, 10 and 11.
	/// </summary>
	private void Buy60_20180213()
	{
		if (PlayerInformation.Diamond >= 600)
		{
			if (ObscuredPrefs.GetInt("IsBuy60_20180213", 0) == 0)
			{
				int returnMoney = 0;
				int returnDiamond = 0;
				string itemStr = string.Empty;
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				// Example: character 9 alone held gives 6000 + 10000 coins and 100 diamonds.
				PlayerInformation.Money += 6000 + returnMoney;
				PlayerInformation.Diamond += 100 + returnDiamond;
			}
			PlayerInformation.SetOwnCharacters(4, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(6, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(9, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(10, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(11, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[2]);
			// Raises VIP to at least 2, never lowers it.
			if (PlayerInformation.VipLv < 2)
			{
				PlayerInformation.VipLv = 2;
			}
			ObscuredPrefs.SetInt("IsBuy60_20180213", 1);
			ObscuredPrefs.SetInt("RemoveAD", 1);
			ObscuredPrefs.Save();
			if (Localization.language == "English")
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("Purchase Succeed");
			}
			else
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("购买成功");
			}
			UpdateUI();
		}
	}

	/// <summary>
	/// Grant for bundle index 2, gated on at least 980 diamonds. On the first purchase it adds
	/// 10000 coins and 500 diamonds plus the halved refund for characters 4 and 6 to 11.
	/// </summary>
	private void Buy98_20180213()
	{
		if (PlayerInformation.Diamond >= 980)
		{
			if (ObscuredPrefs.GetInt("IsBuy98_20180213", 0) == 0)
			{
				int returnMoney = 0;
				int returnDiamond = 0;
				string itemStr = string.Empty;
				//返还已拥有商品
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[7].Split('|')[0];
				if (itemStr == "3")
				{
					returnDiamond += 500;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[8].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 20000;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				itemStr = PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[0];
				if (itemStr == "3")
				{
					returnMoney += 8888;
				}
				returnMoney /= 2;
				returnDiamond /= 2;
				// With all seven characters held, this adds 10000 + 28888 coins and 500 + 750
				// diamonds.
				PlayerInformation.Money += 10000 + returnMoney;
				PlayerInformation.Diamond += 500 + returnDiamond;
			}
			PlayerInformation.SetOwnCharacters(4, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(6, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(7, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[7].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(8, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[8].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(9, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(10, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[2]);
			PlayerInformation.SetOwnCharacters(11, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[2]);
			if (PlayerInformation.VipLv < 3)
			{
				PlayerInformation.VipLv = 3;
			}
			ObscuredPrefs.SetInt("IsBuy98_20180213", 1);
			ObscuredPrefs.SetInt("RemoveAD", 1);
			ObscuredPrefs.Save();
			if (Localization.language == "English")
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("Purchase Succeed");
			}
			else
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("购买成功");
			}
			UpdateUI();
		}
	}

	/// <summary>
	/// Grant for bundle index 1. There is no balance condition, so it runs every time Pay is called
	/// at this index. It covers characters 12 to 14, pet 0 and parachute 1.
	/// </summary>
	private void Buy60_20180323()
	{
		if (ObscuredPrefs.GetInt("IsBuy60_20180323", 0) == 0)
		{
			int returnMoney = 0;
			int returnDiamond = 0;
			string itemStr = string.Empty;
			//返还已拥有商品
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[0];
			if (itemStr == "3")
			{
				returnDiamond += 400;
			}
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[0];
			if (itemStr == "3")
			{
				returnMoney += 20000;
			}
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[0];
			if (itemStr == "3")
			{
				returnDiamond += 400;
			}
			itemStr = PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 300;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 600;
			}
			itemStr = PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 60;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 300;
			}
			returnMoney /= 2;
			returnDiamond /= 2;
			// Example: character 13 held and parachute 1 at "3" give 6000 + 10000 coins and 100 +
			// 150 diamonds.
			PlayerInformation.Money += 6000 + returnMoney;
			PlayerInformation.Diamond += 100 + returnDiamond;
		}
		PlayerInformation.SetOwnCharacters(12, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[2]);
		PlayerInformation.SetOwnCharacters(13, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[2]);
		PlayerInformation.SetOwnCharacters(14, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[2]);
		// Pet entries carry two existing fields, 2 and 3, into the rewrite, so a pet entry needs
		// at least four fields. Parachute entries carry only field 2.
		PlayerInformation.SetOwnPets(0, "3", string.Empty, PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[3]);
		PlayerInformation.SetOwnParachutes(1, "3", string.Empty, PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[2]);
		if (PlayerInformation.VipLv < 2)
		{
			PlayerInformation.VipLv = 2;
		}
		ObscuredPrefs.SetInt("IsBuy60_20180323", 1);
		ObscuredPrefs.SetInt("RemoveAD", 1);
		ObscuredPrefs.Save();
		if (Localization.language == "English")
		{
			GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("Purchase Succeed");
		}
		else
		{
			GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("购买成功");
		}
		UpdateUI();
	}

	/// <summary>
	/// Grant for bundle index 0, also without a balance condition. It covers everything in index 1
	/// plus pet 1 and parachute 2, grants 10000 coins and 500 diamonds, and raises VIP to 3.
	/// </summary>
	private void Buy98_20180323()
	{
		if (ObscuredPrefs.GetInt("IsBuy98_20180323", 0) == 0)
		{
			int returnMoney = 0;
			int returnDiamond = 0;
			string itemStr = string.Empty;
			//返还已拥有商品
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[0];
			if (itemStr == "3")
			{
				returnDiamond += 400;
			}
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[0];
			if (itemStr == "3")
			{
				returnMoney += 20000;
			}
			itemStr = PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[0];
			if (itemStr == "3")
			{
				returnDiamond += 400;
			}
			itemStr = PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 300;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 600;
			}
			itemStr = PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 300;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 600;
			}
			itemStr = PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 60;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 300;
			}
			itemStr = PlayerInformation.GetOwnParachutes().Split('/')[2].Split('|')[0];
			if (itemStr == "1")
			{
				returnDiamond += 120;
			}
			else if (itemStr == "2")
			{
				returnDiamond += 300;
			}
			else if (itemStr == "3")
			{
				returnDiamond += 600;
			}
			// Example: pets 0 and 1 at "3" and parachute 2 at "1" give 600 + 600 + 120 = 1320, so
			// 660 diamonds are refunded.
			returnMoney /= 2;
			returnDiamond /= 2;
			PlayerInformation.Money += 10000 + returnMoney;
			PlayerInformation.Diamond += 500 + returnDiamond;
		}
		PlayerInformation.SetOwnCharacters(12, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[2]);
		PlayerInformation.SetOwnCharacters(13, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[2]);
		PlayerInformation.SetOwnCharacters(14, "3", string.Empty, PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[2]);
		// Both pets are rewritten with their fields 2 and 3 kept. These reads must come before any
		// other change to the pet string.
		PlayerInformation.SetOwnPets(0, "3", string.Empty, PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[3]);
		PlayerInformation.SetOwnPets(1, "3", string.Empty, PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[3]);
		PlayerInformation.SetOwnParachutes(1, "3", string.Empty, PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[2]);
		// Parachute entry 2 is only owned through this bundle; the index-1 grant leaves it
		// unchanged.
		PlayerInformation.SetOwnParachutes(2, "3", string.Empty, PlayerInformation.GetOwnParachutes().Split('/')[2].Split('|')[2]);
		if (PlayerInformation.VipLv < 3)
		{
			PlayerInformation.VipLv = 3;
		}
		// The flag is written after the grant. Until Save runs, a crash would leave ownership
		// changed in memory without the flag stored.
		ObscuredPrefs.SetInt("IsBuy98_20180323", 1);
		ObscuredPrefs.SetInt("RemoveAD", 1);
		ObscuredPrefs.Save();
		if (Localization.language == "English")
		{
			GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("Purchase Succeed");
		}
		else
		{
			GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("购买成功");
		}
		UpdateUI();
	}
}
