/*
 * Runs the in-match supplies shop: four tabs for weapons, equipment, medical items and vehicles, a
 * live Honor readout, and buying and selling against the local player's backpack. The local Human
 * is looked up through GameManager by the player's network ID and cached in myHuman, which
 * backpack checks, purchases, sales and slot refreshes all use. A purchase flows from
 * SuppliesCommodityInfo through CheckBackpackIsFull, GetPurchasePrice and then GetNewItem or
 * GetNewCar. A sale flows from SuppliesBackpackUI into Sell. Both change PlayerInformation.Honor
 * and then redraw the affected slots through SuppliesBackpackUI.SetGameItem.
 */
using UnityEngine;

public class SuppliesShopMenu : MonoBehaviour {

	[SerializeField]
	GameManager gameManager;

	/// <summary>
	/// Tab buttons in the order 0 weapon, 1 equipment, 2 medical, 3 vehicle; each Open method tints
	/// the one at its index and grays the rest.
	/// </summary>
	[SerializeField]
	UISprite[] suppliesType_UISprites;

	[SerializeField]
	GameObject weaponMenu;
	[SerializeField]
	GameObject equipmentMenu;
	[SerializeField]
	GameObject medicalMenu;
	[SerializeField]
	GameObject vehicleMenu;

	[SerializeField]
	UILabel nowHonour_UILabel;
	
	Human myHuman;
	/// <summary>
	/// Tab last shown, 0 to 3, so OpenMenu reopens it; any other value opens no tab.
	/// </summary>
	int lastOpenMenu = 0;

	/// <summary>
	/// Slot widgets matched by index to the backpack's weapon, equipment and heal arrays. Each
	/// needs at least as many entries as its backpack array, since the refresh loops run over the
	/// backpack's length.
	/// </summary>
	[SerializeField]
	SuppliesBackpackUI[] suppliesBackpackWeaponUIs;
	[SerializeField]
	SuppliesBackpackUI[] suppliesBackpackEquipmentUIs;
	[SerializeField]
	SuppliesBackpackUI[] suppliesBackpackMedcineUIs;

	#region 菜单 开关

	public void OpenMenu(){
		gameObject.SetActive(true);
		// Redraws the Honor label every 0.25 seconds, starting now, until CloseMenu cancels it by
		// the same method name.
		InvokeRepeating("UpdateHonour",0.0f,0.25f);


		//打开最近打开菜单
		switch(lastOpenMenu){
		case 0:
			OpenWeaponMenu();
			break;
		case 1:
			OpenEquipmentMenu();
			break;
		case 2:
			OpenMedicalMenu();
			break;
		case 3:
			OpenVehicleMenu();
			break;
		}
	}


	/// <summary>
	/// 关闭菜单.
	/// </summary>
	public void CloseMenu(){
		gameObject.SetActive(false);

		CancelInvoke("UpdateHonour");
	}

	#endregion

	/// <summary>
	/// 更新玩家荣誉值文本
	/// </summary>
	void UpdateHonour(){
		nowHonour_UILabel.text = PlayerInformation.Honor.ToString();
	}

	/// <summary>
	/// 打开武器菜单.
	/// </summary>
	public void OpenWeaponMenu(){
		lastOpenMenu = 0;
		for(int i=0;i<suppliesType_UISprites.Length;i++){
			if(i==0){
				suppliesType_UISprites[i].color = new Color(255f/255,174f/255,71f/255);
			}else{
				suppliesType_UISprites[i].color = new Color(165f/255,165f/255,165f/255);
			}
		}
		
		// Slots are redrawn from the backpack each time a tab opens, so changes made outside the
		// shop show up.
		RefreshMyBackpackWeaponUI();
		
		weaponMenu.SetActive(true);
		equipmentMenu.SetActive(false);
		medicalMenu.SetActive(false);
		vehicleMenu.SetActive(false);
	}
	
	/// <summary>
	/// 打开装备菜单.
	/// </summary>
	public void OpenEquipmentMenu(){
		lastOpenMenu = 1;
		
		for(int i=0;i<suppliesType_UISprites.Length;i++){
			if(i==1){
				suppliesType_UISprites[i].color = new Color(255f/255,174f/255,71f/255);
			}else{
				suppliesType_UISprites[i].color = new Color(165f/255,165f/255,165f/255);
			}
		}
		
		RefreshMyBackpackEquipmentUI();
		
		weaponMenu.SetActive(false);
		equipmentMenu.SetActive(true);
		medicalMenu.SetActive(false);
		vehicleMenu.SetActive(false);
	}
	
	/// <summary>
	/// 打开医疗
	/// </summary>
	public void OpenMedicalMenu(){
		lastOpenMenu = 2;
		
		for(int i=0;i<suppliesType_UISprites.Length;i++){
			if(i==2){
				suppliesType_UISprites[i].color = new Color(255f/255,174f/255,71f/255);
			}else{
				suppliesType_UISprites[i].color = new Color(165f/255,165f/255,165f/255);
			}
		}
		
		RefreshMyBackpackMedcineUI();
		
		weaponMenu.SetActive(false);
		equipmentMenu.SetActive(false);
		medicalMenu.SetActive(true);
		vehicleMenu.SetActive(false);
	}
	
	/// <summary>
	/// 打开载具菜单
	/// </summary>
	public void OpenVehicleMenu(){
		lastOpenMenu = 3;
		
		for(int i=0;i<suppliesType_UISprites.Length;i++){
			if(i==3){
				suppliesType_UISprites[i].color = new Color(255f/255,174f/255,71f/255);
			}else{
				suppliesType_UISprites[i].color = new Color(165f/255,165f/255,165f/255);
			}
		}
		
		// The vehicle tab has no backpack slots, so nothing is refreshed before it shows.
		weaponMenu.SetActive(false);
		equipmentMenu.SetActive(false);
		medicalMenu.SetActive(false);
		vehicleMenu.SetActive(true);
	}
	 
	/// <summary>
	/// 获取要购买的物品所需要的价格
	/// </summary>
	/// <returns>The purchase price.</returns>
	/// <param name="gameItemName">Game item name.</param>
	public int GetPurchasePrice(GameItemName gameItemName){
		// Unlisted items fall to the default of 99999, so Buy goes through only if Honor reaches
		// that. Sell refunds are 60 percent of these prices.
		switch(gameItemName){
		//装备

		//帽子
		case GameItemName.Lv1_Cap:
			return 20;
		case GameItemName.Lv2_Cap:
			return 40;
		case GameItemName.Lv3_Cap:
			return 100;
			
		//衣服
		case GameItemName.Lv1_Clothing:
			return 20;
		case GameItemName.Lv2_Clothing:
			return 40;
		case GameItemName.Lv3_Clothing:
			return 100;
			
		//鞋子
		case GameItemName.Lv1_Shoes:
			return 20;
		case GameItemName.Lv2_Shoes:
			return 40;
		case GameItemName.Lv3_Shoes:
			return 100;

		//配件
		case GameItemName.ArmourPiercingBullets:
		case GameItemName.ElectricShockBullets:
		case GameItemName.MercuryBullets:
		case GameItemName.GunGrip:
		case GameItemName.GunSight:
		case GameItemName.GunStock:
		case GameItemName.TacticalGloves:
		case GameItemName.Telescope:
			return 80;

		//武器
		case GameItemName.Revolver:
			return 5;
		case GameItemName.SawnOffShotgun:
			return 5;
		case GameItemName.AK47:
			return 5;
		case GameItemName.GatlingGun:
			return 7;
		case GameItemName.Shotgun:
			return 5;
		case GameItemName.SniperRifle:
			return 7;
		case GameItemName.Molotov:
			return 10;

		case GameItemName.RPG:
		case GameItemName.SniperRifle2:
			return 10;

		//医疗

		case GameItemName.EnergyDrink:
			return 10;
		case GameItemName.Bandage:
			return 10;
		case GameItemName.Medkit:
			return 10;
		default:
			return 99999;
		}
	}
	
	/// <summary>
	/// 获取要购买的车辆所需要的价格
	/// </summary>
	/// <returns>The purchase price.</returns>
	/// <param name="carType">Car type.</param>
	public int GetPurchasePrice(CarType carType){
		// Unlisted car types likewise cost 99999.
		switch(carType){
		case CarType.Small4x4:
			return 30;
		case CarType.Bus:
			return 150;
		case CarType.Troop:
			return 100;
		case CarType.Evo:
			return 80;
		case CarType.Leap:
			return 80;
		case CarType.Motorbike_Blue:
			return 40;
		case CarType.Motorbike_Red:
			return 40;
		default:
			return 99999;
		}
	}

	/// <summary>
	/// 检查玩家背包是否满了,不接受传入载具的种类.
	/// 如果玩家 没有指定背包.
	/// 或者玩家背包满了返回true
	/// </summary>
	/// <returns><c>true</c>, 玩家背包满了 else <c>false</c>.</returns>
	/// <param name="gameItemName">Game item name.</param>
	public bool CheckBackpackIsFull(GameItemName gameItemName){
		// Returning true both when there is no local Human and when a slot is full makes Buy skip
		// the purchase without charging.
		if(!myHuman)
		myHuman = gameManager.FindHumanByID(PlayerInformation.GetPlayerNetworkID());

		if(!myHuman){
			return true;
		}

		// The depot's catalogue entry tells which backpack the item goes to: a non-null equipment
		// means an equipment slot, otherwise a weapon or heal slot.
		GameItem tempGameItem = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().FindItem(gameItemName);
		
		//判断物品是装备还是武器
		if(tempGameItem.equipment!=null){
			//物品是装备,判断装备背包是否为满
			if(myHuman.backpack.EquipmentBackpackIsFull()){
				GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsBackpackWasFull();
				return true;
			}
			
		}else{
			//物品是武器或医疗用品
			switch(tempGameItem.gameItemName){
			case GameItemName.Shotgun:
			case GameItemName.AK47:
			case GameItemName.GatlingGun:
			case GameItemName.Molotov:
			case GameItemName.RPG:
			case GameItemName.SniperRifle:
			case GameItemName.SniperRifle2:
				// 判断主武器背包是否为满
				int judgment =  myHuman.backpack.PrimaryWeapnBackpackIsFull(tempGameItem.gameBackpackItemInfo);
				// The primary check returns 1 for a full primary backpack and 2 when a second
				// Molotov would be carried, and each code maps to its own tip.
				if(judgment==1){
					GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsPrimaryWeaponWasFull();
					return true;
				}else if(judgment==2){
					GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsOnlyOneMolotovCanBeCarried();
					return true;
				}
			break;
				
			case GameItemName.Revolver:
			case GameItemName.SawnOffShotgun:
				if(myHuman.backpack.SecondaryWeapnBackpackIsFull(tempGameItem.gameBackpackItemInfo)){
					GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsSecondaryWeaponWasFull();
					return true;
				}
			break;
			}
		}

		// Medical items match no case above and reach this false; their room is left to the
		// backpack's GetItem during GetNewItem.
		return false;
	}
	
	/// <summary>
	/// 购买物品
	/// </summary>
	/// <param name="gameItemName">Game item name.</param>
	public void GetNewItem(GameItemName gameItemName){
		if(!myHuman)
		myHuman = gameManager.FindHumanByID(PlayerInformation.GetPlayerNetworkID());
		
		if(!myHuman){
			return ;
		}

		//获取物品.
		GameItem tempGameItem = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().FindItem(gameItemName);

		//判断物品是装备还是武器
		if(tempGameItem.equipment!=null){
			//物品是装备,尝试放入装备背包
			if(myHuman.backpack.GetEquipment_CaptureMode(tempGameItem.equipment)){
				//荣誉值减价格
				PlayerInformation.Honor = PlayerInformation.Honor - GetPurchasePrice(gameItemName);

				RefreshMyBackpackEquipmentUI();
			}else{
				// When the equipment backpack refuses the item, no Honor is taken and the
				// full-backpack tip shows.
				GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsBackpackWasFull();
			}
			
		}else{
			//物品是武器或医疗用品
			//判断物品是属于哪个背包,并获取物品,获取成功返回0
			switch (myHuman.backpack.GetItem(tempGameItem.gameBackpackItemInfo)) {
			// GetItem gives 0 on success, 1 for a full primary and 2 for a full secondary
			// backpack. Only 0 charges Honor, and any other code does nothing.
			case 0:
				//荣誉值减价格
				PlayerInformation.Honor = PlayerInformation.Honor - GetPurchasePrice(gameItemName);

				//更新背包内容.
				switch(gameItemName){
				// Only the tab the item belongs to is redrawn; equipment never reaches this
				// switch.
				case GameItemName.Shotgun:
				case GameItemName.AK47:
				case GameItemName.GatlingGun:
				case GameItemName.Molotov:
				case GameItemName.RPG:
				case GameItemName.SniperRifle:
				case GameItemName.Revolver:
				case GameItemName.SawnOffShotgun:
				case GameItemName.SniperRifle2:
					RefreshMyBackpackWeaponUI();
				break;
				case GameItemName.Medkit:
				case GameItemName.Bandage:
				case GameItemName.EnergyDrink:
					RefreshMyBackpackMedcineUI();
				break;
				}
				break;
			case 1:
				GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsPrimaryWeaponWasFull();
				break;
			case 2:
				GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>().ShowTipsSecondaryWeaponWasFull();
				break;
			}
		}
	}
	
	
	/// <summary>
	/// 获得一个新的载具
	/// </summary>
	/// <param name="carNum">Car number.</param>
	public void GetNewCar(int carNum){
		// Spawns the car 10 units above the player, offset by MyRandom.SpheresSideRandomPoint2D
		// with argument 5. It faces a random yaw from 0 to 359 degrees, since the integer
		// Random.Range excludes 360.
		CarRigidbodyIsKinematicControl carRigidbodyIsKinematicControl = GameObject.FindWithTag("CreateManager").GetComponent<CreateManager>().InstantiateCar_CaptureMode(carNum,myHuman.transform.position+Vector3.up*10+MyRandom.SpheresSideRandomPoint2D(5f),Quaternion.Euler(new Vector3(0,Random.Range(0,360),0))).GetComponent<CarRigidbodyIsKinematicControl>();
		// The car is made non-kinematic so physics moves it, then ReopenCheckVelocity is called on
		// the same component.
		carRigidbodyIsKinematicControl.myRig.isKinematic = false;
		carRigidbodyIsKinematicControl.ReopenCheckVelocity();
	}

	/// <summary>
	/// 更新玩家武器背包UI.
	/// 如果玩家 没有指定背包 会指定玩家背包.
	/// </summary>
	public void RefreshMyBackpackWeaponUI(){
		if(!myHuman)
		myHuman = gameManager.FindHumanByID(PlayerInformation.GetPlayerNetworkID());
		
		if(!myHuman){
			return ;
		}
		
		// Weapon slots show ammunition as the bandolier count, a slash, then the own count, for
		// example 30/90. Slots without a weapon object get an empty label.
		for(int i=0;i<myHuman.backpack.gameBackpackItemInfos_Weapon.Length;i++){
			if(myHuman.backpack.gameBackpackItemInfos_Weapon[i].weapon){
				suppliesBackpackWeaponUIs[i].SetGameItem(myHuman.backpack.gameBackpackItemInfos_Weapon[i].gameItemName,myHuman.backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity+"/"+myHuman.backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity);
			}else{
				suppliesBackpackWeaponUIs[i].SetGameItem(myHuman.backpack.gameBackpackItemInfos_Weapon[i].gameItemName,string.Empty);
			}
		}
	}
	
	
	/// <summary>
	/// 更新玩家装备背包UI.
	/// 如果玩家 没有指定背包 会指定玩家背包.
	/// </summary>
	public void RefreshMyBackpackEquipmentUI(){
		if(!myHuman)
		myHuman = gameManager.FindHumanByID(PlayerInformation.GetPlayerNetworkID());
		
		if(!myHuman){
			return ;
		}
		
		for(int i=0;i<myHuman.backpack.equipments.Length;i++){
			// Empty equipment slots are drawn as GameItemName.None, which grays them out.
			if(myHuman.backpack.equipments[i]!=null){
				suppliesBackpackEquipmentUIs[i].SetGameItem(myHuman.backpack.equipments[i].gameItemName,string.Empty);
			}else{
				suppliesBackpackEquipmentUIs[i].SetGameItem(GameItemName.None,string.Empty);
			}
		}
	}
	
	/// <summary>
	/// 更新玩家医疗背包UI.
	/// 如果玩家 没有指定背包 会指定玩家背包.
	/// </summary>
	public void RefreshMyBackpackMedcineUI(){
		if(!myHuman)
		myHuman = gameManager.FindHumanByID(PlayerInformation.GetPlayerNetworkID());
		
		if(!myHuman){
			return ;
		}
		
		for(int i=0;i<myHuman.backpack.gameBackpackItemInfos_Heal.Length;i++){
			// Heal counts are passed as text, so a slot holding 0 shows no sell button or count in
			// SetGameItem.
			suppliesBackpackMedcineUIs[i].SetGameItem(myHuman.backpack.gameBackpackItemInfos_Heal[i].gameItemName,myHuman.backpack.gameBackpackItemInfos_Heal[i].itemCountOrAmmo.ToString());
		}
	}

	//出售物品
	public void Sell(int index,GameItemName gameItemName){
		// The index comes from the clicked SuppliesBackpackUI and selects the backpack slot to
		// unload. Items in no case, such as the pistol, are not sold.
		switch(gameItemName){
		//装备
			//帽子
		case GameItemName.Lv1_Cap:
		case GameItemName.Lv2_Cap:
		case GameItemName.Lv3_Cap:
			//衣服
		case GameItemName.Lv1_Clothing:
		case GameItemName.Lv2_Clothing:
		case GameItemName.Lv3_Clothing:
			//鞋子
		case GameItemName.Lv1_Shoes:
		case GameItemName.Lv2_Shoes:
		case GameItemName.Lv3_Shoes:
			//配件
		case GameItemName.ArmourPiercingBullets:
		case GameItemName.ElectricShockBullets:
		case GameItemName.GunGrip:
		case GameItemName.GunSight:
		case GameItemName.GunStock:
		case GameItemName.MercuryBullets:
		case GameItemName.TacticalGloves:
		case GameItemName.Telescope:

			// Equipment is unloaded from the clicked slot, then refunded 60 percent of its price
			// rounded to the nearest integer: a Lv1 cap at 20 returns 12, and a Lv3 item at 100
			// returns 60.
			myHuman.backpack.UnloadEquipment(index,-1,true);

			//荣誉值加价格的六成
			PlayerInformation.Honor = PlayerInformation.Honor + Mathf.RoundToInt(GetPurchasePrice(gameItemName)*0.6f);

			RefreshMyBackpackEquipmentUI();
		break;
			//武器
		case GameItemName.Shotgun:
		case GameItemName.AK47:
		case GameItemName.GatlingGun:
		case GameItemName.Molotov:
		case GameItemName.RPG:
		case GameItemName.SniperRifle:
		case GameItemName.Revolver:
		case GameItemName.SawnOffShotgun:
		case GameItemName.SniperRifle2:
		
			// Weapons refund the same way: GatlingGun at 7 gives 4.2 and returns 4, while a
			// Molotov at 10 returns 6.
			myHuman.backpack.UnloadWeapon(index,false,-1,true);
			
			//荣誉值加价格的六成
			PlayerInformation.Honor = PlayerInformation.Honor + Mathf.RoundToInt(GetPurchasePrice(gameItemName)*0.6f);

			RefreshMyBackpackWeaponUI();
		break;
		
		//医疗

		case GameItemName.Medkit:
		case GameItemName.Bandage:
		case GameItemName.EnergyDrink:
			// A heal item can't be sold while the backpack reports healing, so the click is
			// ignored without a tip.
			if(!myHuman.backpack.isHealing){

				myHuman.backpack.UnloadHeal(index,false,-1,true);

				//荣誉值加价格的六成
				PlayerInformation.Honor = PlayerInformation.Honor + Mathf.RoundToInt(GetPurchasePrice(gameItemName)*0.6f);
				
				RefreshMyBackpackMedcineUI();
			}
		break;
		}
	}
	
}
