/*
 * Shows one pet at a time from the shopPetInfos list and lets the player equip, buy or strengthen
 * it. All pet ownership comes from PlayerInformation.GetOwnPets(), a '/'-separated list indexed by
 * a pet's num. Each entry is a '|'-separated record: field 0 is the state ("0" not owned; "1", "2"
 * and "3" are written by the 7-day, 30-day and forever purchases), field 1 is the acquisition
 * time, field 2 is carried through unchanged, and field 3 is the friendly value. The purchase and
 * strengthen handlers rewrite that record through PlayerInformation.SetOwnPets and then call
 * UpdateUIsInfo(ShopPetInfo), which rebuilds every button, label and the preview model from the
 * saved state.
 */
using UnityEngine;

public class PetsShopMenu : MonoBehaviour
{
	/// <summary>
	/// The game shop menu.
	/// </summary>
	[SerializeField]
	private GameShopMenu gameShopMenu;
	
	/// <summary>
	/// The team charactors.
	/// </summary>
	[SerializeField]
	private GameObject teamCharactors;
	
	/// <summary>
	/// The share system.
	/// </summary>
	[SerializeField]
	private ShareSystem shareSystem;
	
	/// <summary>
	/// The pets manager.
	/// </summary>
	[SerializeField]
	private PetsManager petsManager;
	
	/// <summary>
	/// The shop pet infos.
	/// </summary>
	[SerializeField]
	private ShopPetInfo[] shopPetInfos;
	
	/// <summary>
	/// The pet info_ prefab.
	/// </summary>
	[SerializeField]
	private GameObject[] petInfos_Prefab;

	/// <summary>
	/// The shop characters instantiate point.
	/// </summary>
	[SerializeField]
	private Transform shopCharactersInstantiatePoint;
	
	

	[SerializeField]
	private GameObject shareGO;

	[SerializeField]
	private GameObject useGO;

	[SerializeField]
	private GameObject getGO;

	[SerializeField]
	private GameObject usingGO;

	[SerializeField]
	private GameObject cancelGO;

	/// <summary>
	/// Purchase buttons, one per currency and term. UpdateUIsInfo hides all of them on every
	/// refresh, then shows only the ones that match the pet's commodityGetWays and isLife.
	/// </summary>
	[SerializeField]
	private GameObject moneyBuy_7DayGO;

	[SerializeField]
	private GameObject moneyBuy_30DayGO;

	[SerializeField]
	private GameObject moneyBuy_ForeverGO;

	[SerializeField]
	private GameObject diamondBuy_7DayGO;

	[SerializeField]
	private GameObject diamondBuy_30DayGO;

	[SerializeField]
	private GameObject diamondBuy_ForeverGO;

	[SerializeField]
	private GameObject cashBuy_7DayGO;

	[SerializeField]
	private GameObject cashBuy_30DayGO;

	[SerializeField]
	private GameObject cashBuy_ForeverGO;


	
	/// <summary>
	/// Positioned by the stacking layout at the end of UpdateUIsInfo, above the condition and
	/// effect labels.
	/// </summary>
	[SerializeField]
	private UILabel name_UILabel;
	
	[SerializeField]
	private UILabel specialEffect_UILabel;
	
	[SerializeField]
	private UILabel getCondition_UILabel;
	
	/// <summary>
	/// Price labels, filled from the matching ShopPetInfo price fields when the pet is not owned.
	/// </summary>
	[SerializeField]
	private UILabel money_7Day_UILabel;
	
	[SerializeField]
	private UILabel money_30Day_UILabel;
	
	[SerializeField]
	private UILabel money_Forever_UILabel;
	
	[SerializeField]
	private UILabel diamond_7Day_UILabel;
	
	[SerializeField]
	private UILabel diamond_30Day_UILabel;
	
	[SerializeField]
	private UILabel diamond_Forever_UILabel;
	
	[SerializeField]
	private UILabel cash_7Day_UILabel;
	
	[SerializeField]
	private UILabel cash_30Day_UILabel;
	
	[SerializeField]
	private UILabel cash_Forever_UILabel;



	//强化宠物属性
	[SerializeField]
	private GameObject diamondStrengthenGO;
	
	[SerializeField]
	private GameObject cashStrengthenGO;
	
	[SerializeField]
	private UILabel cashBuyStrengthen_UILabel;
	
	
	//右上角显示金钱的钻石数
	[SerializeField]
	private UILabel myMoney_UILabel;
	
	/// <summary>
	/// Refreshed from PlayerInformation on every UpdateUIsInfo, so balances stay current after a
	/// purchase.
	/// </summary>
	[SerializeField]
	private UILabel myDiamond_UILabel;

	
	/// <summary>
	/// Friendliness panel. It is hidden only for the num -1 entry, which has no ownership record.
	/// </summary>
	[SerializeField]
	private GameObject friendlyGO;
	
	[SerializeField]
	private UILabel friendly_UILabel;
	
	/// <summary>
	/// Bar whose Y scale is the friendly value times 0.01. For example, 50 gives 0.5 and 101 gives
	/// 1.01.
	/// </summary>
	[SerializeField]
	private Transform friendlyTexture;
	
	/// <summary>
	/// The now shop pet info.
	/// </summary>
	private ShopPetInfo nowShopPetInfo;
	
	/// <summary>
	/// The pet select UI.
	/// </summary>
	[SerializeField]
	private GameObject petSelectUI;
	
	//打开并初始化
	/// <summary>
	/// Opens the menu.
	/// </summary>
	public void OpenMenu ()
	{
		// The refresh runs after activation, so the first open with nothing selected picks the
		// entry that matches the pet currently in use.
		gameObject.SetActive(true);
		
		UpdateUIsInfo();

		// The team characters are hidden while the shop preview point is shown, so only the shop
		// model is on screen. CloseMenu reverses all three toggles.
		teamCharactors.SetActive(false);
		
		petSelectUI.SetActive(true);
		
		shopCharactersInstantiatePoint.gameObject.SetActive(true);
	}
	
	//关闭
	/// <summary>
	/// Closes the menu.
	/// </summary>
	public void CloseMenu ()
	{
		gameObject.SetActive(false);
		
		teamCharactors.SetActive(true);
		
		petSelectUI.SetActive(false);
		
		shopCharactersInstantiatePoint.gameObject.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Calculates the left time and show.
	/// </summary>
	/// <param name='leftSeconds'>
	/// Left seconds.
	/// </param>
	private void CalculateLeftTimeAndShow (int leftSeconds)
	{
		// The remaining time is rounded up, in the largest unit below its threshold. For example,
		// 61 s shows 2 minutes, 3599 s shows 60 minutes, 3600 s shows 1 hour, and 90000 s shows
		// ceil(1.04) = 2 days.
		getCondition_UILabel.gameObject.SetActive(true);
		
		if (leftSeconds < 3600) {
			int Mimutes = Mathf.CeilToInt(leftSeconds / 60.0f);
			// Only the exact language "English" gets English text. Every other language gets the
			// Chinese wording.
			if (Localization.language == "English") {
				getCondition_UILabel.text = "Left " + Mimutes + " minute can be used";
			} else {
				getCondition_UILabel.text = "还剩" + Mimutes + "分钟可使用";
			}
			
		} else if (leftSeconds < 24 * 3600) {
			int Hours = Mathf.CeilToInt(leftSeconds / 3600.0f);
			if (Localization.language == "English") {
				getCondition_UILabel.text = "Left " + Hours + " hours can be used";
			} else {
				getCondition_UILabel.text = "还剩" + Hours + "小时可使用";
			}
			
		} else {
			int Days = Mathf.CeilToInt(leftSeconds / (24 * 3600.0f));
			if (Localization.language == "English") {
				getCondition_UILabel.text = "Left " + Days + " days can be used";
			} else {
				getCondition_UILabel.text = "还剩" + Days + "天可使用";
			}
		}
	}
	
	
	/// <summary>
	/// Updates the U is info.
	/// </summary>
	private void UpdateUIsInfo ()
	{
		// With no selection yet, each entry's highlight and lock icon are set, and the entry whose
		// num equals UsingPet is selected. When UsingPet is -1, that is the num -1 entry.
		if (nowShopPetInfo == null) {
			for (int i = 0; i < shopPetInfos.Length; i++) {
				if (PlayerInformation.UsingPet == shopPetInfos [i].num) {
					shopPetInfos [i].ShowYellowBG();
					// The overload sets nowShopPetInfo here, so any later call of this method
					// takes the else branch and only refreshes the current pet.
					UpdateUIsInfo(shopPetInfos [i]);
				} else {
					shopPetInfos [i].HideYellowBG();
				}
				
				// The num -1 entry is skipped because it has no record to index. The other entries
				// show a lock when their state field is "0".
				if (shopPetInfos[i].num != -1 && PlayerInformation.GetOwnPets().Split('/')[shopPetInfos [i].num].Split('|')[0] == "0") {
					shopPetInfos[i].ShowLockUI();
				} else {
					shopPetInfos[i].HideLockUI();
				}
			}
		}else {
			UpdateUIsInfo(nowShopPetInfo);
		}
	}
	
	
	/// <summary>
	/// Updates the U is info.
	/// </summary>
	/// <param name='shopPetInfo'>
	/// Shop pet info.
	/// </param>
	public void UpdateUIsInfo (ShopPetInfo shopPetInfo)
	{
		// The highlight moves from the previous selection to the new one.
		if (nowShopPetInfo != null) {
			nowShopPetInfo.HideYellowBG();
		}
		nowShopPetInfo = shopPetInfo;
		nowShopPetInfo.ShowYellowBG();
		// The loop runs backwards and Destroy is deferred to the end of the frame, so childCount
		// and the indices stay valid for the whole loop.
		for (int i = shopCharactersInstantiatePoint.childCount - 1; i >= 0; i--) {
			Destroy(shopCharactersInstantiatePoint.GetChild(i).gameObject);
		}
		
		// A null prefab leaves the preview point empty.
		if (shopPetInfo.character_Prefab != null) {
			GameObject go = Instantiate(shopPetInfo.character_Prefab, shopCharactersInstantiatePoint);
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
		}
		
		myMoney_UILabel.text = PlayerInformation.Money.ToString();
		myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();

		name_UILabel.text = Localization.Get(shopPetInfo.petName);

		// There are four display cases: the num -1 entry, the pet now in use, an owned pet with a
		// nonzero state, and a pet not owned, which gets buy buttons.
		if (shopPetInfo.num == -1) {
			useGO.SetActive(false);
			shareGO.SetActive(false);
			getGO.SetActive(false);
			usingGO.SetActive(false);
			getCondition_UILabel.gameObject.SetActive(false);
			moneyBuy_7DayGO.SetActive(false);
			moneyBuy_30DayGO.SetActive(false);
			moneyBuy_ForeverGO.SetActive(false);
			diamondBuy_7DayGO.SetActive(false);
			diamondBuy_30DayGO.SetActive(false);
			diamondBuy_ForeverGO.SetActive(false);
			cashBuy_7DayGO.SetActive(false);
			cashBuy_30DayGO.SetActive(false);
			cashBuy_ForeverGO.SetActive(false);
			diamondStrengthenGO.SetActive(false);
			cashStrengthenGO.SetActive(false);
			cancelGO.SetActive(false);

			specialEffect_UILabel.gameObject.SetActive(false);
			shopPetInfo.HideLockUI();
			friendlyGO.SetActive(false);

			// In the num -1 case, the cancel button appears only while some pet is equipped.
			if (PlayerInformation.UsingPet != -1) {
				cancelGO.SetActive(true);
			}
		} else if (PlayerInformation.UsingPet == shopPetInfo.num) {
			useGO.SetActive(false);
			shareGO.SetActive(false);
			getGO.SetActive(false);
			usingGO.SetActive(true);
			getCondition_UILabel.gameObject.SetActive(false);
			moneyBuy_7DayGO.SetActive(false);
			moneyBuy_30DayGO.SetActive(false);
			moneyBuy_ForeverGO.SetActive(false);
			diamondBuy_7DayGO.SetActive(false);
			diamondBuy_30DayGO.SetActive(false);
			diamondBuy_ForeverGO.SetActive(false);
			cashBuy_7DayGO.SetActive(false);
			cashBuy_30DayGO.SetActive(false);
			cashBuy_ForeverGO.SetActive(false);
			diamondStrengthenGO.SetActive(false);
			cashStrengthenGO.SetActive(false);
			cancelGO.SetActive(false);
			
			shopPetInfo.HideLockUI();
			friendlyGO.SetActive(true);
			specialEffect_UILabel.gameObject.SetActive(true);
			
			// The friendly value selects one effect text per band of 20. For example, 45 selects
			// specialEffect_Friendly40, 100 selects Friendly100, and 101 selects FriendlyMax with
			// the label "Max".
			int friendlyValue = int.Parse(PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
			if (friendlyValue < 20) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly0);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 40) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly20);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 60) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly40);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 80) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly60);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly80);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue == 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly100);
				friendly_UILabel.text = friendlyValue.ToString();
				// At exactly 100, the in-use badge gives way to the diamond strengthen button,
				// moved to y = -79. DiamondStrengthen then raises the value to 101.
				usingGO.SetActive(false);
				diamondStrengthenGO.SetActive(true);
				diamondStrengthenGO.transform.localPosition = new Vector3(0, -79, 0);
			} else if (friendlyValue == 101) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_FriendlyMax);
				friendly_UILabel.text = Localization.Get ("Max");
			}
			friendlyTexture.localScale = new Vector3(1, friendlyValue * 0.01f, 1);
			
			
			
			// TodayTop10 pets skip the expiry check entirely.
			if (shopPetInfo.commodityGetWays == CommodityGetWays.TodayTop10) {
			} else if (shopPetInfo.isLife == true) {
				
				// A timed pet expires 604800 s (state "1") or 2592000 s (state "2") after the time
				// in field 1. For example, a 7-day pet bought 601200 s ago has 3600 s left and
				// shows "1 hour".
				string[] ownPetState = PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|');
				System.DateTime getTime = TimeTools.StringToDateTime(ownPetState[1]);
				int diffSeconds = (int)(GameTime.Instance.NowTime() - getTime).TotalSeconds;
				if (ownPetState[0] == "1") {
					int leftSeconds = 7 * 24 * 3600 - diffSeconds;
					if (leftSeconds > 0) {
						CalculateLeftTimeAndShow(leftSeconds);
					} else {
						// On expiry, the state becomes "0" and the time is cleared, while fields 2
						// and 3 are kept. UsingPet is set to -1 and the call recurses. The pet now
						// matches neither the in-use case nor the owned case, so the recursion
						// lands in the not-owned branch and does not loop.
						PlayerInformation.SetOwnPets(shopPetInfo.num, "0", "", PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
						PlayerInformation.UsingPet = -1;
						shopPetInfo.ShowLockUI();
						UpdateUIsInfo(shopPetInfo);
					}
					
				} else if (ownPetState[0] == "2") {
					int leftSeconds = 30 * 24 * 3600 - diffSeconds;
					if (leftSeconds > 0) {
						CalculateLeftTimeAndShow(leftSeconds);
					} else {
						PlayerInformation.SetOwnPets(shopPetInfo.num, "0", "", PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
						PlayerInformation.UsingPet = -1;
						shopPetInfo.ShowLockUI();
						UpdateUIsInfo(shopPetInfo);
					}
				}
			}
		} else if (PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[0] != "0") {
			useGO.SetActive(true);
			shareGO.SetActive(false);
			getGO.SetActive(false);
			usingGO.SetActive(false);
			getCondition_UILabel.gameObject.SetActive(false);
			moneyBuy_7DayGO.SetActive(false);
			moneyBuy_30DayGO.SetActive(false);
			moneyBuy_ForeverGO.SetActive(false);
			diamondBuy_7DayGO.SetActive(false);
			diamondBuy_30DayGO.SetActive(false);
			diamondBuy_ForeverGO.SetActive(false);
			cashBuy_7DayGO.SetActive(false);
			cashBuy_30DayGO.SetActive(false);
			cashBuy_ForeverGO.SetActive(false);
			diamondStrengthenGO.SetActive(false);
			cashStrengthenGO.SetActive(false);
			cancelGO.SetActive(false);

			shopPetInfo.HideLockUI();
			friendlyGO.SetActive(true);
			specialEffect_UILabel.gameObject.SetActive(true);
			
			int friendlyValue = int.Parse(PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
			if (friendlyValue < 20) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly0);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 40) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly20);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 60) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly40);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 80) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly60);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly80);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue == 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly100);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue == 101) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_FriendlyMax);
				friendly_UILabel.text = Localization.Get ("Max");
			}
			friendlyTexture.localScale = new Vector3(1, friendlyValue * 0.01f, 1);
			
			
			
			if (shopPetInfo.commodityGetWays == CommodityGetWays.TodayTop10) {
			} else if (shopPetInfo.isLife == true) {
				
				string[] ownPetState = PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|');
				System.DateTime getTime = TimeTools.StringToDateTime(ownPetState[1]);
				int diffSeconds = (int)(GameTime.Instance.NowTime() - getTime).TotalSeconds;
				if (ownPetState[0] == "1") {
					int leftSeconds = 7 * 24 * 3600 - diffSeconds;
					if (leftSeconds > 0) {
						CalculateLeftTimeAndShow(leftSeconds);
					} else {
						PlayerInformation.SetOwnPets(shopPetInfo.num, "0", "", PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
						PlayerInformation.UsingPet = -1;
						shopPetInfo.ShowLockUI();
						UpdateUIsInfo(shopPetInfo);
					}
					
				} else if (ownPetState[0] == "2") {
					int leftSeconds = 30 * 24 * 3600 - diffSeconds;
					if (leftSeconds > 0) {
						CalculateLeftTimeAndShow(leftSeconds);
					} else {
						PlayerInformation.SetOwnPets(shopPetInfo.num, "0", "", PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
						PlayerInformation.UsingPet = -1;
						shopPetInfo.ShowLockUI();
						UpdateUIsInfo(shopPetInfo);
					}
				}
			}
		} else {
			// A pet that is not owned shows its friendliness and the buy buttons chosen by the
			// switch below.
			useGO.SetActive(false);
			usingGO.SetActive(false);
			getGO.SetActive(false);
			shareGO.SetActive(false);
			getCondition_UILabel.gameObject.SetActive(false);
			moneyBuy_7DayGO.SetActive(false);
			moneyBuy_30DayGO.SetActive(false);
			moneyBuy_ForeverGO.SetActive(false);
			diamondBuy_7DayGO.SetActive(false);
			diamondBuy_30DayGO.SetActive(false);
			diamondBuy_ForeverGO.SetActive(false);
			cashBuy_7DayGO.SetActive(false);
			cashBuy_30DayGO.SetActive(false);
			cashBuy_ForeverGO.SetActive(false);
			diamondStrengthenGO.SetActive(false);
			cashStrengthenGO.SetActive(false);
			cancelGO.SetActive(false);
			
			friendlyGO.SetActive(true);
			specialEffect_UILabel.gameObject.SetActive(true);
			
			int friendlyValue = int.Parse(PlayerInformation.GetOwnPets().Split('/')[shopPetInfo.num].Split('|')[3]);
			if (friendlyValue < 20) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly0);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 40) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly20);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 60) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly40);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 80) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly60);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue < 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly80);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue == 100) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_Friendly100);
				friendly_UILabel.text = friendlyValue.ToString();
			} else if (friendlyValue == 101) {
				specialEffect_UILabel.text = Localization.Get (shopPetInfo.specialEffect_FriendlyMax);
				friendly_UILabel.text = Localization.Get ("Max");
			}
			friendlyTexture.localScale = new Vector3(1, friendlyValue * 0.01f, 1);
			
			
			
			switch (shopPetInfo.commodityGetWays) {
			// A pet that is not timed offers a single forever price. A timed pet offers the 7-day
			// and 30-day prices.
			case CommodityGetWays.Money:
				if (shopPetInfo.isLife == false) {
					moneyBuy_ForeverGO.SetActive(true);
					money_Forever_UILabel.text = shopPetInfo.money_Forever.ToString();
				} else {
					moneyBuy_7DayGO.SetActive(true);
					moneyBuy_30DayGO.SetActive(true);
					money_7Day_UILabel.text = shopPetInfo.money_7Days.ToString();
					money_30Day_UILabel.text = shopPetInfo.money_30Days.ToString();
				}
				break;
			case CommodityGetWays.Diamond:
				if (shopPetInfo.isLife == false) {
					diamondBuy_ForeverGO.SetActive(true);
					diamond_Forever_UILabel.text = shopPetInfo.diamond_Forever.ToString();
				} else {
					diamondBuy_7DayGO.SetActive(true);
					diamondBuy_30DayGO.SetActive(true);
					diamond_7Day_UILabel.text = shopPetInfo.diamond_7Days.ToString();
					diamond_30Day_UILabel.text = shopPetInfo.diamond_30Days.ToString();
				}
				break;
			case CommodityGetWays.Cash:
				if(shopPetInfo.cash_7Days != 0)
				{
					
				}
				break;
			default:
				break;
			}
		}

		// The labels stack upward from y = -14, each visible one adding its height plus a 21 gap.
		// For example, a visible 30-high condition label puts the effect label at 37. Hidden
		// labels take no space.
		float positionY = -14;
		getCondition_UILabel.transform.localPosition = new Vector3(-185, positionY, 0);
		if (getCondition_UILabel.gameObject.activeSelf) {
			positionY += getCondition_UILabel.height;
			positionY += 21;
		}

		specialEffect_UILabel.transform.localPosition = new Vector3(-185, positionY, 0);
		if (specialEffect_UILabel.gameObject.activeSelf) {
			positionY += specialEffect_UILabel.height;
			positionY += 21;
		}

		name_UILabel.transform.localPosition = new Vector3(-185, positionY, 0);
	}
	
	
	
	
	#region ---------------交互-------------------------
	
	
	public void Use ()
	{
		// Choosing the pet already in use does nothing.
		if (PlayerInformation.UsingPet != nowShopPetInfo.num) {
			PlayerInformation.UsingPet = nowShopPetInfo.num;
			UpdateUIsInfo();
			// The pet is spawned at the player's pet point after the menu refresh.
			petsManager.InstantiatePet (nowShopPetInfo.num, petsManager.myPetPoint);
			// When in a team, the change is published to the team channel as a '/'-joined message
			// of network ID, character, pet and VIP level.
			if (PlayerInformation.MyTeamID != null) {
				ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Party_PlayerChangeCharacter/" + PlayerInformation.GetPlayerNetworkID () + "/" + PlayerInformation.UsingCharacter + "/" + PlayerInformation.UsingPet + "/" + PlayerInformation.VipLv, false);
			}
		}
	}
	
	
	public void MoneyBuy7Day ()
	{
		// The price is deducted only when money covers it. Otherwise nothing happens.
		if (PlayerInformation.Money >= nowShopPetInfo.money_7Days) {
			PlayerInformation.Money -= nowShopPetInfo.money_7Days;
			// State "1" marks a 7-day ownership, and Get stamps it with the current time.
			Get("1");
		} else {
			
		}
	}
	
	public void MoneyBuy30Day ()
	{
		if (PlayerInformation.Money >= nowShopPetInfo.money_30Days) {
			PlayerInformation.Money -= nowShopPetInfo.money_30Days;
			Get("2");
		} else {
			
		}
	}
	
	
	public void MoneyBuyForever ()
	{
		if (PlayerInformation.Money >= nowShopPetInfo.money_Forever) {
			PlayerInformation.Money -= nowShopPetInfo.money_Forever;
			// State "3" is the forever state. Get stores an empty time for it, and the expiry
			// check never reads it.
			Get("3");
		} else {
			
		}
	}
	
	public void DiamondBuy7Day ()
	{
		if (PlayerInformation.Diamond >= nowShopPetInfo.diamond_7Days) {
			PlayerInformation.Diamond -= nowShopPetInfo.diamond_7Days;
			Get("1");
		} else {
			// When diamonds are short, the diamond shop opens instead of buying.
			gameShopMenu.OpenDiamondShopMenu();
		}
	}
	
	public void DiamondBuy30Day ()
	{
		if (PlayerInformation.Diamond >= nowShopPetInfo.diamond_30Days) {
			PlayerInformation.Diamond -= nowShopPetInfo.diamond_30Days;
			Get("2");
		} else {
			gameShopMenu.OpenDiamondShopMenu();
		}
	}
	
	
	public void DiamondBuyForever ()
	{
		if (PlayerInformation.Diamond >= nowShopPetInfo.diamond_Forever) {
			PlayerInformation.Diamond -= nowShopPetInfo.diamond_Forever;
			Get("3");
		} else {
			gameShopMenu.OpenDiamondShopMenu();
		}
	}
	
	
	public void Get (string state)
	{
		// Only the timed states "1" and "2" get a timestamp in the "yyyy-M-d HH:mm:ss" form that
		// the expiry check parses. Fields 2 and 3 are copied from the existing record, and the
		// refresh then shows the new state.
		PlayerInformation.SetOwnPets(nowShopPetInfo.num, state, state == "1" || state == "2" ? GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss") : string.Empty, PlayerInformation.GetOwnPets().Split('/')[nowShopPetInfo.num].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[nowShopPetInfo.num].Split('|')[3]);
		UpdateUIsInfo (nowShopPetInfo);
	}
	
	
	public void CashPay7Day ()
	{
		Debug.Log("CashPay7Day");
		// Only pets 0 and 1 are handled. Any other num leaves the saved record unchanged.
		switch (nowShopPetInfo.num) {
		case 0:
			PlayerInformation.SetOwnPets(0, "1", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[3]);
			break;
		case 1:
			PlayerInformation.SetOwnPets(1, "1", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[3]);
			break;
		}
	}
	
	public void CashPay30Day ()
	{
		Debug.Log("CashPay30Day");
		switch (nowShopPetInfo.num) {
		case 0:
			PlayerInformation.SetOwnPets(0, "2", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[3]);
			break;
		case 1:
			PlayerInformation.SetOwnPets(1, "2", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[3]);
			break;
		}
	}
	
	public void CashPayForever ()
	{
		Debug.Log("CashPayForever");
		switch (nowShopPetInfo.num) {
		case 0:
			// Unlike Get, this path writes a timestamp for state "3". The expiry check does not
			// read it, because it only checks states "1" and "2".
			PlayerInformation.SetOwnPets(0, "3", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[0].Split('|')[3]);
			break;
		case 1:
			PlayerInformation.SetOwnPets(1, "3", GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"), PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[2], PlayerInformation.GetOwnPets().Split('/')[1].Split('|')[3]);
			break;
		}
	}
	
	public void DiamondStrengthen ()
	{
		// Strengthening costs a fixed 120 diamonds. When the balance is short, nothing happens.
		if (PlayerInformation.Diamond >= 120) {
			PlayerInformation.Diamond -= 120;
			string[] ownPetState = PlayerInformation.GetOwnPets().Split('/')[nowShopPetInfo.num].Split('|');
			// The state, time and field 2 are kept, and only the friendly value becomes 101, the
			// Max tier.
			PlayerInformation.SetOwnPets(nowShopPetInfo.num, ownPetState[0], ownPetState[1], ownPetState[2], "101");
			UpdateUIsInfo (nowShopPetInfo);
		}
	}
	
	public void CashStrengthen ()
	{
		Debug.Log("CashStrengthen");
		switch (nowShopPetInfo.num) {
		case 0:
			break;
		case 1:
			break;
		}
	}
	#endregion
}
