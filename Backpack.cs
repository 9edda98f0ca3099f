/*
 * Keeps one networked human's inventory: four weapon slots, with slot 0 reserved for the handgun,
 * three heal slots at fixed indices, and six equipment slots whose stat bonuses are pushed into
 * HumanProperty. Pickups enter through GetItem or the GetEquipment methods. Weapons are spawned
 * from the depot, parented to the hand and handed to the fire control system, and the owning
 * client mirrors each change to other clients with Photon RPCs. Healing and rescuing are timed
 * with Invoke, and Update cancels them when the player touches the controls or the state no longer
 * allows the action. Dropped items are spawned by the master client, which relays the new item id
 * to everyone else. Initialized must run after Awake, since it relies on the cached Human and, for
 * the own player, starts the periodic hp check and cheat detection.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

/// <summary>
/// Awake disables the component on clients that do not own it, so Update and its cancel checks run
/// only on the owner; remote copies change through the RPC methods below.
/// </summary>
public class Backpack : Photon.PunBehaviour {

	Human human;
	HumanPlayerControl humanPlayerControl;
	/// <summary>
	/// Every weapon this class instantiates is parented to this system's hand transform and passed
	/// to its ChangeWeapon.
	/// </summary>
	public HumanFireControlSystem humanFireControlSystem;
	HumanProperty humanProperty;

	/// <summary>
	/// Assigned only in Initialized for the own human and left null otherwise; Rescue and
	/// CancelRescuing drive healing_ProgressBarUI as well.
	/// </summary>
	[HideInInspector]
	public ProgressBarUI healing_ProgressBarUI,rescuing_ProgressBarUI;

	/// <summary>
	/// Awake replaces the serialized value with the depot found by tag, which is used to spawn
	/// weapons and to look up equipment templates by name.
	/// </summary>
	[SerializeField]
	WeaponsAndItemsDepot weaponsAndItemsDepot;

	//武器欄
	public GameBackpackItemInfo[] gameBackpackItemInfos_Weapon=new GameBackpackItemInfo[4];
	//回復欄
	public GameBackpackItemInfo[] gameBackpackItemInfos_Heal=new GameBackpackItemInfo[3];
	//裝備欄
	public Equipment[] equipments=new Equipment[6];

	/// <summary>
	/// Button index of the last UseItem call: 0 to 3 address weapon slots, and 4 to 6 address heal
	/// slots 0 to 2. UseBandage and UseMedkit read it seconds later to refresh the right button.
	/// </summary>
	int lastUseItemIndex;
	/// <summary>
	/// Both flags are set one frame after the action starts by the Healing and Rescuing coroutines,
	/// and are cleared when the timed action finishes or is cancelled; Update polls them.
	/// </summary>
	public bool isHealing,isRescuing;

	void Awake(){
		humanProperty=GetComponent<HumanProperty>();
		human=GetComponent<Human>();
		weaponsAndItemsDepot=GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
		// Non-owners only receive state; turning the component off stops Update there.
		if(!photonView.isMine){
			enabled=false;
		}
	}

	/// <summary>
	/// Starting items are fed one by one through GetItem, so clamping, slot choice and UI updates
	/// follow the normal pickup rules. Humans that are neither mine nor AI skip the items and get
	/// their weapon slots from the owner's SetGameBackpackItemInfos RPC.
	/// </summary>
	public void Initialized(GameBackpackItemInfo[] _gameBackpackItemInfos){

		// humanPlayerControl and both progress bars are assigned only in this branch; later code
		// that touches them is guarded by isMine, mostly together with !isAI.
		if(human.isMine){
			humanPlayerControl=GetComponent<HumanPlayerControl>();
			GamePlayingMenu gamePlayingMenu=GameObject.FindWithTag("GamePlayingMenu").GetComponent<GamePlayingMenu>();
			healing_ProgressBarUI=gamePlayingMenu.healing_ProgressBarUI;
			rescuing_ProgressBarUI=gamePlayingMenu.rescuing_ProgressBarUI;

			for(int i=0;i<_gameBackpackItemInfos.Length;i++){
				GetItem(_gameBackpackItemInfos[i]);
			}

		}
		else if(human.isAI){
			for(int i=0;i<_gameBackpackItemInfos.Length;i++){
				GetItem(_gameBackpackItemInfos[i]);
			}
		}

		if(human.isMine){
			// First hp check after 1 second, then every 10 seconds until CheckEquipmentBaseHp
			// cancels itself.
			InvokeRepeating("CheckEquipmentBaseHp",1f,10f);
			// Cheat detection starts one second after initialisation, and only for the own human.
			Invoke("StartDetection",1f);
		}
	}

	void StartDetection(){
		// ObscuredCheatingDetector calls OnCheaterDetected when it sees tampering with obscured
		// values.
		ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
	}

	void OnCheaterDetected(){
		// Code 10 marks this detector, while CheckEquipmentBaseHp reports 11, so the two causes
		// reach Cheat with different codes.
		if(human.isMine)human.gameManager.Cheat(10);
	}

	//入手裝備
	public bool GetEquipment(Equipment _equipment){

		// Takes the first null slot; when every slot is occupied nothing changes and false is
		// returned. A new Equipment component is added to this GameObject and filled with copies
		// of the template's values, so the passed object itself is not stored.
		for(int j=0;j<equipments.Length;j++){
			if(equipments[j]==null){
				equipments[j]=gameObject.AddComponent<Equipment>();
				equipments[j].SetEquipmentProperty((int)_equipment.gameItemName,_equipment.base_hp,_equipment.base_weaponAtkPercent,_equipment.base_weaponReloadSpeedPercent,_equipment.base_weaponAccuracyPercent,_equipment.base_crit,_equipment.base_critDamage,_equipment.base_defensePercent,_equipment.base_moveSpeedPercent,_equipment.base_viewPercent,_equipment.base_hitRatePercent,(int)_equipment.skillProprety.skillType,_equipment.skillProprety.isActiveSkill,_equipment.skillProprety.damage,_equipment.skillProprety.slowDonwPercent);

				// Every stat except move speed is added as the new item's own value.
				int _Add_Hp=_equipment.base_hp;
				int _Add_WeaponAtkPercent=_equipment.base_weaponAtkPercent;
				int _Add_WeaponReloadSpeedPercent=_equipment.base_weaponReloadSpeedPercent;
				int _Add_WeaponAccuracyPercent=_equipment.base_weaponAccuracyPercent;
				int _Add_Crit=_equipment.base_crit;
				int _Add_CritDamage=_equipment.base_critDamage;
				int _Add_DefensePercent=_equipment.base_defensePercent;
				int _Add_ViewPercent=_equipment.base_viewPercent;
				int _Add_HitRatePercent=_equipment.base_hitRatePercent;
				// Move speed is not added per item. The loop, which already sees the new slot,
				// finds the highest base_moveSpeedPercent among all equipped items: with 10 and 20
				// equipped and a new 15, AddProperty receives 20.
				int _Add_MoveSpeedPercent=0;

				for(int i=0;i<equipments.Length;i++){
					if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
						_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
					}
				}
				humanProperty.AddProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);


				// The slot index is kept on the skill so the matching entry can be removed when
				// this slot is unloaded.
				if(equipments[j].skillProprety.skillType!=ESkillType.None){
					equipments[j].skillProprety.index=j;//儲存技能的編號。脫裝時用此編號移除技能
					humanProperty.AddSkill(equipments[j].skillProprety);
				}

				// Only the own player has an equipment menu to refresh; AI and remote copies skip
				// it.
				if(human.isMine){
					humanPlayerControl.gameItemButtonCenter.equipmentBackpackMenu.SetEquipmentBackpackUI(j,equipments[j]);
				}

				return true;
			}
		}

		return false;
	}

	//裝備欄 彈性  有些裝備會指定使用某格，例如  護盾使用3號格
	public void GetEquipment(int index,Equipment _equipment){
		// Writes straight into the given index with no emptiness check, no UI update and no RPC.
		// In the shown code it is reached from RPCGetEquipment_CaptureMode to mirror an owner's
		// pickup. Stats and move speed are applied the same way as in the other overload.
		equipments[index]=gameObject.AddComponent<Equipment>();
		equipments[index].SetEquipmentProperty((int)_equipment.gameItemName,_equipment.base_hp,_equipment.base_weaponAtkPercent,_equipment.base_weaponReloadSpeedPercent,_equipment.base_weaponAccuracyPercent,_equipment.base_crit,_equipment.base_critDamage,_equipment.base_defensePercent,_equipment.base_moveSpeedPercent,_equipment.base_viewPercent,_equipment.base_hitRatePercent,(int)_equipment.skillProprety.skillType,_equipment.skillProprety.isActiveSkill,_equipment.skillProprety.damage,_equipment.skillProprety.slowDonwPercent);

		int _Add_Hp=_equipment.base_hp;
		int _Add_WeaponAtkPercent=_equipment.base_weaponAtkPercent;
		int _Add_WeaponReloadSpeedPercent=_equipment.base_weaponReloadSpeedPercent;
		int _Add_WeaponAccuracyPercent=_equipment.base_weaponAccuracyPercent;
		int _Add_Crit=_equipment.base_crit;
		int _Add_CritDamage=_equipment.base_critDamage;
		int _Add_DefensePercent=_equipment.base_defensePercent;
		int _Add_ViewPercent=_equipment.base_viewPercent;
		int _Add_HitRatePercent=_equipment.base_hitRatePercent;
		int _Add_MoveSpeedPercent=0;
		
		for(int i=0;i<equipments.Length;i++){
			if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
				_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
			}
		}
		humanProperty.AddProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);
		
		
		if(equipments[index].skillProprety.skillType!=ESkillType.None){
			equipments[index].skillProprety.index=index;//儲存技能的編號。脫裝時用此編號移除技能
			humanProperty.AddSkill(equipments[index].skillProprety);
		}

	}

	//占領模式入手裝備
	public bool GetEquipment_CaptureMode(Equipment _equipment){
		
		// Same slot search and stat handling as GetEquipment, plus an RPC so other clients mirror
		// the pickup.
		for(int j=0;j<equipments.Length;j++){
			if(equipments[j]==null){
				equipments[j]=gameObject.AddComponent<Equipment>();
				equipments[j].SetEquipmentProperty((int)_equipment.gameItemName,_equipment.base_hp,_equipment.base_weaponAtkPercent,_equipment.base_weaponReloadSpeedPercent,_equipment.base_weaponAccuracyPercent,_equipment.base_crit,_equipment.base_critDamage,_equipment.base_defensePercent,_equipment.base_moveSpeedPercent,_equipment.base_viewPercent,_equipment.base_hitRatePercent,(int)_equipment.skillProprety.skillType,_equipment.skillProprety.isActiveSkill,_equipment.skillProprety.damage,_equipment.skillProprety.slowDonwPercent);
				
				int _Add_Hp=_equipment.base_hp;
				int _Add_WeaponAtkPercent=_equipment.base_weaponAtkPercent;
				int _Add_WeaponReloadSpeedPercent=_equipment.base_weaponReloadSpeedPercent;
				int _Add_WeaponAccuracyPercent=_equipment.base_weaponAccuracyPercent;
				int _Add_Crit=_equipment.base_crit;
				int _Add_CritDamage=_equipment.base_critDamage;
				int _Add_DefensePercent=_equipment.base_defensePercent;
				int _Add_ViewPercent=_equipment.base_viewPercent;
				int _Add_HitRatePercent=_equipment.base_hitRatePercent;
				int _Add_MoveSpeedPercent=0;
				
				for(int i=0;i<equipments.Length;i++){
					if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
						_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
					}
				}
				humanProperty.AddProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);
				

				if(equipments[j].skillProprety.skillType!=ESkillType.None){
					equipments[j].skillProprety.index=j;
					humanProperty.AddSkill(equipments[j].skillProprety);
				}
				
				if(human.isMine){
					humanPlayerControl.gameItemButtonCenter.equipmentBackpackMenu.SetEquipmentBackpackUI(j,equipments[j]);
					// Only the slot index and item name travel, and receivers rebuild the item
					// from the depot template, so they get the template's values rather than those
					// of the picked-up instance.
					photonView.RPC("RPCGetEquipment_CaptureMode",PhotonTargets.Others,j,(int)equipments[j].gameItemName);
				}
				
				return true;
			}
		}
		
		return false;
		
	}

	[PunRPC] //占領模式 for  Others
	public void RPCGetEquipment_CaptureMode(int index,int gameItemName){
		// The name is resolved to a depot template, which is then applied at the same index the
		// owner used.
		GetEquipment(index,weaponsAndItemsDepot.FindEquipment((GameItemName)gameItemName));
	}

	//裝備提高生命值
	void CheckEquipmentBaseHp(){

		// Expected max hp is 100 plus every equipped item's base_hp; for items with 20 and 30 that
		// is 150.
		int ownBaseHp=100;
		for(int i=0;i<equipments.Length;i++){
			if(equipments[i]!=null){
				ownBaseHp+=equipments[i].base_hp;
			}
		}
		// A mismatch with maxHp, or current hp above max, is reported only once, because the
		// repeating invoke is cancelled before code 11 is sent.
		if(ownBaseHp!=humanProperty.maxHp || (int)humanProperty.nowHp>(int)humanProperty.maxHp){
			CancelInvoke("CheckEquipmentBaseHp");
			human.gameManager.Cheat(11);
		}

	}

	//是否失去裝備欄
	public bool EquipmentBackpackIsFull(){
		// True only when none of the equipment slots is null.
		for(int i=0;i<equipments.Length;i++){
			if(equipments[i]==null){
				return false;
			}
		}
		return true;
	}

	[PunRPC]
	public void RPCGetEquipment(int index,int _gameItemName,int _base_hp,int _base_weaponAtkPercent,int _base_weaponReloadSpeedPercent,int _base_weaponAccuracyPercent,int _base_crit,int _base_critDamage,int _base_defensePercent,int _base_moveSpeedPercent,int _base_viewPercent,int _base_hitRatePercent,int _skillType,bool _isActiveSkill,int _damage,int _slowDonwPercent){

		// Builds the item from raw values rather than a depot template, so a remote copy gets
		// exactly the numbers sent. It writes to index without a check and updates no UI.
		Equipment equipment=gameObject.AddComponent<Equipment>();
		equipment.SetEquipmentProperty(_gameItemName,_base_hp,_base_weaponAtkPercent,_base_weaponReloadSpeedPercent,_base_weaponAccuracyPercent,_base_crit,_base_critDamage,_base_defensePercent,_base_moveSpeedPercent,_base_viewPercent,_base_hitRatePercent,_skillType,_isActiveSkill,_damage,_slowDonwPercent);
		equipments[index]=equipment;

		int _Add_Hp=equipment.base_hp;
		int _Add_WeaponAtkPercent=equipment.base_weaponAtkPercent;
		int _Add_WeaponReloadSpeedPercent=equipment.base_weaponReloadSpeedPercent;
		int _Add_WeaponAccuracyPercent=equipment.base_weaponAccuracyPercent;
		int _Add_Crit=equipment.base_crit;
		int _Add_CritDamage=equipment.base_critDamage;
		int _Add_DefensePercent=equipment.base_defensePercent;
		int _Add_ViewPercent=equipment.base_viewPercent;
		int _Add_HitRatePercent=equipment.base_hitRatePercent;
		int _Add_MoveSpeedPercent=0;
		
		for(int i=0;i<equipments.Length;i++){
			if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
				_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
			}
		}
		humanProperty.AddProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);
		
		
		if(equipments[index].skillProprety.skillType!=ESkillType.None){
			equipments[index].skillProprety.index=index;
			humanProperty.AddSkill(equipments[index].skillProprety);
		}

	}

	//入手
	//若有空位 且不是同樣物品時，先儲存起來，之後裝備時再InstantiateWeapon()
	public int GetItem(GameBackpackItemInfo getGameBackpackItemInfo){
		// Weapons return GetItem_Weapn's code: 0 when taken, 1 when no free non-handgun slot
		// exists, 2 when slot 0 holds another handgun. Heal items and any other name always return
		// 0.
		switch(getGameBackpackItemInfo.gameItemName){
		case GameItemName.Pistol: case GameItemName.Shotgun: case GameItemName.AK47: case GameItemName.GatlingGun: case GameItemName.Molotov: case GameItemName.RPG: case GameItemName.SniperRifle: case GameItemName.Revolver: case GameItemName.SawnOffShotgun: case GameItemName.SniperRifle2:
			return GetItem_Weapn(getGameBackpackItemInfo);
			
		case GameItemName.Medkit:case GameItemName.Bandage:case GameItemName.EnergyDrink:
			GetItem_Heal(getGameBackpackItemInfo);
			return 0;
			
		default:
			return 0;
		}
	}

	/// <summary>
	/// A negative count returns 0 before anything is stored. Otherwise the incoming count is capped
	/// per weapon before use, so an AK47 pickup of 200 becomes 120.
	/// </summary>
	int GetItem_Weapn(GameBackpackItemInfo getGameBackpackItemInfo){//返回n 背包是否已滿
		
		//-1為幫兇特殊武器，不會補充彈藥
		if((int)getGameBackpackItemInfo.itemCountOrAmmo<0)return 0;

		//備用彈藥 防止投入過多超過上限
		switch(getGameBackpackItemInfo.gameItemName){
		case GameItemName.Shotgun:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>20)getGameBackpackItemInfo.itemCountOrAmmo=20;
			break;
		case GameItemName.AK47:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>120)getGameBackpackItemInfo.itemCountOrAmmo=120;
			break;
		case GameItemName.GatlingGun:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>150)getGameBackpackItemInfo.itemCountOrAmmo=150;
			break;
		case GameItemName.RPG:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>10)getGameBackpackItemInfo.itemCountOrAmmo=10;
			break;
		case GameItemName.Molotov:
			// In CaptureMode a Molotov pickup always counts as 1, whatever was passed.
			if(GameManager.gameMode==GameMode.CaptureMode)
				getGameBackpackItemInfo.itemCountOrAmmo=1;
			else
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>30)getGameBackpackItemInfo.itemCountOrAmmo=30;
			break;
		case GameItemName.SniperRifle:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>20)getGameBackpackItemInfo.itemCountOrAmmo=20;
			break;
		case GameItemName.SniperRifle2:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>45)getGameBackpackItemInfo.itemCountOrAmmo=45;
			break;
		case GameItemName.Revolver:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>60)getGameBackpackItemInfo.itemCountOrAmmo=60;
			break;
		case GameItemName.SawnOffShotgun:
			if((int)getGameBackpackItemInfo.itemCountOrAmmo>20)getGameBackpackItemInfo.itemCountOrAmmo=20;
			break;
		}

		// Pistol, Revolver and SawnOffShotgun only ever go into slot 0; every other weapon may use
		// any of the four slots.
		bool isHandGun=false;

		switch(getGameBackpackItemInfo.gameItemName){
		case GameItemName.Pistol: case GameItemName.Revolver: case GameItemName.SawnOffShotgun:
			isHandGun=true;
			break;
		}

		if(!isHandGun){

			//補滿備用彈藥，指定已裝備武器
			for(int i=0;i<gameBackpackItemInfos_Weapon.Length;i++){
				// A weapon that is already held absorbs the pickup as ammo. The count is added to
				// the existing weapon and the slot's count is resynced from it, so no second copy
				// is made.
				if(gameBackpackItemInfos_Weapon[i].gameItemName==getGameBackpackItemInfo.gameItemName){
					//補充備用彈倉
					gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity+=getGameBackpackItemInfo.itemCountOrAmmo;
					
					gameBackpackItemInfos_Weapon[i].itemCountOrAmmo=gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity;
					if(human.isMine && !human.isAI){
						humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(i,gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity, gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity);
					}
					return 0;
				}
			}

			//若無已裝備同類型武器，且有空間則入手
			for(int i=0;i<gameBackpackItemInfos_Weapon.Length;i++){
				// Otherwise the first slot whose name is zero, scanning from index 0, receives a
				// freshly instantiated weapon.
				if(gameBackpackItemInfos_Weapon[i].gameItemName==0){//可裝備
					SetGameBackpackItemInfos(i ,getGameBackpackItemInfo);
					return 0;
				}
			}
			
		}
		else{

			// Slot 0 is taken when empty, a Pistol there is destroyed and replaced, and the same
			// handgun gains ammo. Any other handgun in slot 0 falls through to return 2.
			if(gameBackpackItemInfos_Weapon[0].gameItemName==0){//可裝備
				SetGameBackpackItemInfos(0 ,getGameBackpackItemInfo);
				return 0;
			}
			else if(gameBackpackItemInfos_Weapon[0].gameItemName==GameItemName.Pistol){//手槍
				Destroy(gameBackpackItemInfos_Weapon[0].weapon.gameObject);
				SetGameBackpackItemInfos(0 ,getGameBackpackItemInfo);
				return 0;
			}
			else if(getGameBackpackItemInfo.gameItemName==gameBackpackItemInfos_Weapon[0].gameItemName){//指定已裝備武器
				//補充備用彈倉
				gameBackpackItemInfos_Weapon[0].weapon.ownAmmunitionQuantity+=getGameBackpackItemInfo.itemCountOrAmmo;
				
				gameBackpackItemInfos_Weapon[0].itemCountOrAmmo=gameBackpackItemInfos_Weapon[0].weapon.ownAmmunitionQuantity;
				if(human.isMine && !human.isAI){
					humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(0,gameBackpackItemInfos_Weapon[0].weapon.ownAmmunitionQuantity, gameBackpackItemInfos_Weapon[0].weapon.bandolierAmmunitionQuantity);
				}
				return 0;
			}


		}



		// Reached only when no slot took the item.
		if(!isHandGun){
			return 1;//主武器欄已滿
		}
		else return 2;//副武器欄已滿

	}

	//主副武器欄是否已滿
	public int PrimaryWeapnBackpackIsFull(GameBackpackItemInfo getGameBackpackItemInfo){//返回n 背包是否已滿
		// Returns 0 when the item could be taken (same name already held, or any empty slot) and 1
		// when all slots hold other weapons. In CaptureMode a Molotov that is already held returns
		// 2 instead of 0.
		for(int i=0;i<gameBackpackItemInfos_Weapon.Length;i++){
			if(GameManager.gameMode==GameMode.CaptureMode){
				if(gameBackpackItemInfos_Weapon[i].gameItemName==getGameBackpackItemInfo.gameItemName){
					if(gameBackpackItemInfos_Weapon[i].gameItemName==GameItemName.Molotov){
						return 2;
					}
					else{
						return 0;
					}
				}
			}
			else
			if(gameBackpackItemInfos_Weapon[i].gameItemName==getGameBackpackItemInfo.gameItemName){
				return 0;
			}

		}
		
		for(int i=0;i<gameBackpackItemInfos_Weapon.Length;i++){
			if(gameBackpackItemInfos_Weapon[i].gameItemName==0){
				return 0;
			}
		}
		return 1;
	}
	public bool SecondaryWeapnBackpackIsFull(GameBackpackItemInfo getGameBackpackItemInfo){//返回n 背包是否已滿

		// Matches the handgun branch of GetItem_Weapn: false when slot 0 is empty, holds Pistol,
		// or holds the same handgun.
		if(gameBackpackItemInfos_Weapon[0].gameItemName==0){//可裝備
			return false;
		}
		else if(gameBackpackItemInfos_Weapon[0].gameItemName==GameItemName.Pistol){//手槍
			return false;
		}
		else if(getGameBackpackItemInfo.gameItemName==gameBackpackItemInfos_Weapon[0].gameItemName){//指定已裝備武器
			return false;
		}
		
		return true;
	}

	void GetItem_Heal(GameBackpackItemInfo getGameBackpackItemInfo){

		// Heal slots are fixed: slot 0 is Medkit on button 4, slot 1 is Bandage on button 5, and
		// slot 2 is EnergyDrink on button 6. Counts are added without a cap.
		switch(getGameBackpackItemInfo.gameItemName){
		case GameItemName.EnergyDrink:
			gameBackpackItemInfos_Heal[2].itemCountOrAmmo+=getGameBackpackItemInfo.itemCountOrAmmo;
			if(human.isMine && !human.isAI){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(6,gameBackpackItemInfos_Heal[2].itemCountOrAmmo);
			}
			break;
		case GameItemName.Bandage:
			gameBackpackItemInfos_Heal[1].itemCountOrAmmo+=getGameBackpackItemInfo.itemCountOrAmmo;
			if(human.isMine && !human.isAI){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(5,gameBackpackItemInfos_Heal[1].itemCountOrAmmo);
			}
			break;
		case GameItemName.Medkit:
			gameBackpackItemInfos_Heal[0].itemCountOrAmmo+=getGameBackpackItemInfo.itemCountOrAmmo;
			if(human.isMine && !human.isAI){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(4,gameBackpackItemInfos_Heal[0].itemCountOrAmmo);
			}
			break;
		}
		
	}

	public void SetGameBackpackItemInfos(int i ,GameBackpackItemInfo getGameBackpackItemInfo){
		
		// Stores the passed info, then for weapon names spawns the weapon with the stored count
		// and passes it to the fire control system's ChangeWeapon.
		gameBackpackItemInfos_Weapon[i]=getGameBackpackItemInfo;

		switch(gameBackpackItemInfos_Weapon[i].gameItemName){
		case GameItemName.Pistol: case GameItemName.Shotgun: case GameItemName.AK47: case GameItemName.GatlingGun: case GameItemName.Molotov: case GameItemName.RPG: case GameItemName.SniperRifle: case GameItemName.Revolver: case GameItemName.SawnOffShotgun: case GameItemName.SniperRifle2:
			gameBackpackItemInfos_Weapon[i].weapon=InstantiateWeapon(gameBackpackItemInfos_Weapon[i].gameItemName,gameBackpackItemInfos_Weapon[i].itemCountOrAmmo);
			humanFireControlSystem.ChangeWeapon(gameBackpackItemInfos_Weapon[i].weapon);

			if(human.isMine && !human.isAI){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonSprite(i,gameBackpackItemInfos_Weapon[i].gameItemName);
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(i,gameBackpackItemInfos_Weapon[i].itemCountOrAmmo,gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity);
			}
			break;
		}

		// In the waiting room the RPC is buffered, so players who join later replay it; during
		// play it reaches only clients already in the room.
		if(human.isMine){
			if(GameManager.gameState==GameState.WaittingRoom)
				photonView.RPC("SetGameBackpackItemInfos",PhotonTargets.OthersBuffered,i,(int)getGameBackpackItemInfo.gameItemName,(int)getGameBackpackItemInfo.itemCountOrAmmo,getGameBackpackItemInfo.isInfinite);
			else
				photonView.RPC("SetGameBackpackItemInfos",PhotonTargets.Others,i,(int)getGameBackpackItemInfo.gameItemName,(int)getGameBackpackItemInfo.itemCountOrAmmo,getGameBackpackItemInfo.isInfinite);
		}
	}

	[PunRPC]
	public void SetGameBackpackItemInfos(int i,int _gameBackpackItemEnumIndex,int _itemCountOrAmmo,bool _isInfinite){

		// RPC receiver for remote copies. It rebuilds the slot from plain values, spawns and
		// equips the weapon, and neither updates UI nor sends anything on. The RPC sent above
		// carries an int, two ints and a bool, which matches this overload.
		gameBackpackItemInfos_Weapon[i]=new GameBackpackItemInfo{gameItemName=(GameItemName)_gameBackpackItemEnumIndex,itemCountOrAmmo=_itemCountOrAmmo,isInfinite=_isInfinite};

		switch(gameBackpackItemInfos_Weapon[i].gameItemName){
		case GameItemName.Pistol: case GameItemName.Shotgun: case GameItemName.AK47: case GameItemName.GatlingGun: case GameItemName.Molotov: case GameItemName.RPG: case GameItemName.SniperRifle: case GameItemName.Revolver: case GameItemName.SawnOffShotgun: case GameItemName.SniperRifle2:
			gameBackpackItemInfos_Weapon[i].weapon=InstantiateWeapon(gameBackpackItemInfos_Weapon[i].gameItemName,gameBackpackItemInfos_Weapon[i].itemCountOrAmmo);
			humanFireControlSystem.ChangeWeapon(gameBackpackItemInfos_Weapon[i].weapon);
			break;
		}
		
	}

	public Weapon InstantiateWeapon(GameItemName gameBackpackItem,int ammoCount){
		// Spawned at the origin, then reparented with zero local position and rotation so it sits
		// exactly at the hand.
		GameObject weapon=weaponsAndItemsDepot.GetWeapon(gameBackpackItem,Vector3.zero,Quaternion.identity);
		weapon.transform.parent=humanFireControlSystem.hand;
		weapon.transform.localPosition=Vector3.zero;
		weapon.transform.localEulerAngles=Vector3.zero;
		Weapon weaponC=weapon.GetComponent<Weapon>();
		// Initialize receives the owning human and the starting ammo count.
		weaponC.Initialize(human,ammoCount);
		return weaponC;
	}

	//傳入編號
	public bool IsSniperRifle(int buttonIndex){
		// These predicates index the weapon slots by button index, so they expect 0 to 3.
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName==GameItemName.SniperRifle )return true;
		return false;
	}

	public bool IsSniperRifle2(int buttonIndex){
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName==GameItemName.SniperRifle2 )return true;
		return false;
	}

	/// <summary>
	/// True for any slot not holding Pistol, an empty slot included.
	/// </summary>
	public bool IsOtherHandGun(int buttonIndex){
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName!=GameItemName.Pistol )return true;
		return false;
	}

	public bool IsGrenade(int buttonIndex){
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName==GameItemName.Molotov )return true;
		return false;
	}

	public void UseItem(int buttonIndex,bool autoAimNearest,float joystickCenterDistance){

		lastUseItemIndex=buttonIndex;

		// Button indexes 0 to 3 are weapon slots; 4 and above map to heal slot buttonIndex minus
		// 4.
		if(lastUseItemIndex<=3){

			switch(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName){
			case GameItemName.Pistol: case GameItemName.Shotgun: case GameItemName.AK47: case GameItemName.GatlingGun: case GameItemName.RPG: case GameItemName.SniperRifle: case GameItemName.Revolver: case GameItemName.SawnOffShotgun: case GameItemName.SniperRifle2:
				// Fires only with infinite ammo or a positive count; otherwise the press does
				// nothing. Molotov is excluded here and thrown below with the joystick distance.
				if(gameBackpackItemInfos_Weapon[buttonIndex].isInfinite || gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity>0){
					human.OpenFire(buttonIndex,autoAimNearest);
				}
				break;
			case GameItemName.Molotov:
				if(gameBackpackItemInfos_Weapon[buttonIndex].isInfinite || gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity>0){
					human.Throw(buttonIndex,joystickCenterDistance);
				}
				break;
			}

		}
		else{
			switch(gameBackpackItemInfos_Heal[lastUseItemIndex-4].gameItemName){
			case GameItemName.EnergyDrink:
				if(human.isMine){
					if(!human.isAI){
						// The drink is consumed immediately, unlike bandages and medkits, whose
						// count drops only when their timer completes.
						gameBackpackItemInfos_Heal[2].itemCountOrAmmo--;
						//一罐大罐連續回10次共30
						human.RepeatHeal(10,3);

						humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(lastUseItemIndex,gameBackpackItemInfos_Heal[2].itemCountOrAmmo);
						// Button 6 shows a 9-second cooldown that matches the duration of the
						// speed bonus.
						humanPlayerControl.gameItemButtonCenter.UpdateItemButtonReloading(6,9);
						humanProperty.AddMoveSpeedExtra(30);
						// EnergyDrinkEffectRunOut removes exactly the 30 added here, and each
						// drink schedules its own removal.
						Invoke("EnergyDrinkEffectRunOut",9f);
					}
					else{
						//一罐大罐連續回10次共30
						human.RepeatHeal(10,3);
						
						humanProperty.AddMoveSpeedExtra(30);
						Invoke("EnergyDrinkEffectRunOut",9f);
					}
				}
				// The drink sound plays whether or not this human is mine.
				human.humanAudio.PlayDrink();
				break;
			case GameItemName.Bandage:
				if(human.isMine){
					if(!human.isAI){
						StartCoroutine(Healing());
						// Cancelling both pending heals first means only the newest bandage or
						// medkit completes, and starting one while another runs restarts the wait.
						CancelInvoke("UseBandage");
						CancelInvoke("UseMedkit");
						Invoke("UseBandage",4f);
						// The progress bar gets the same 4 seconds as the invoke, so it fills as
						// the bandage finishes.
						healing_ProgressBarUI.SetPercent_Auto(4f);
						human.humanAudio.PlayBandage();
					}
					else{
						Invoke("UseBandage",4f);						
						human.humanAudio.PlayBandage();
					}
				}
				break;
			case GameItemName.Medkit:
				if(human.isMine){
					if(!human.isAI){
						StartCoroutine(Healing());
						CancelInvoke("UseBandage");
						CancelInvoke("UseMedkit");
						// Medkit takes 7 seconds and heals 70, against 4 seconds and 35 for a
						// bandage.
						Invoke("UseMedkit",7f);
						healing_ProgressBarUI.SetPercent_Auto(7f);
						human.humanAudio.PlayBandage();
					}
					else{
						Invoke("UseMedkit",7f);
						human.humanAudio.PlayBandage();
					}
				}
				break;
			}

		}
	}

	void EnergyDrinkEffectRunOut(){
		humanProperty.RemoveMoveSpeedExtra(30);
	}

	IEnumerator Healing(){
		// Delaying the flag by one frame keeps Update's cancel checks from running in the frame
		// the heal started.
		yield return null;//跳過禁用測量值
		isHealing=true;
	}

	void UseBandage(){
		// The count and button update only for non-AI humans; the heal amount applies to all.
		if(!human.isAI){
			isHealing=false;
			gameBackpackItemInfos_Heal[1].itemCountOrAmmo--;
			humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(lastUseItemIndex,gameBackpackItemInfos_Heal[1].itemCountOrAmmo);
		}
		human.Heal(35);
		human.humanAudio.StopBandage();
				
	}
	
	void UseMedkit(){
		if(!human.isAI){
			isHealing=false;
			gameBackpackItemInfos_Heal[0].itemCountOrAmmo--;
			humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(lastUseItemIndex,gameBackpackItemInfos_Heal[0].itemCountOrAmmo);
		}
		human.Heal(70);
		human.humanAudio.StopBandage();
	}


	public void Rescue(){
		if(human.isMine){
			StartCoroutine(Rescuing());
			CancelInvoke("Rescued");
			float rescueTime=7;//計算搶救受傷隊友
			// Base time is 7 seconds; with usingCharacter 18 it becomes 7 × 0.8 = 5.6.
			if(human.usingCharacter==18){
				rescueTime=7*0.8f;
			}
			// Any earlier pending Rescued was cancelled above, so only one rescue timer runs.
			Invoke("Rescued",rescueTime);
			// The bar runs for the same time as the Rescued invoke. If this human is up and a
			// teammate is in range, that teammate's owner is then sent the duration together with
			// the current PhotonNetwork.time.
			healing_ProgressBarUI.SetPercent_Auto(rescueTime);

			//目前HumanActionTrigger有偵測到在範圍內的隊友
			if(!human.isFellDown && !human.dead)
			if(human.humanActionTrigger.nearestTeammate!=null){
				//傳送時間給隊友
				human.humanActionTrigger.nearestTeammate.photonView.RPC("BeRescuing",human.humanActionTrigger.nearestTeammate.photonView.owner,rescueTime,(float)PhotonNetwork.time);
			}

		}
	}

	IEnumerator Rescuing(){
		yield return null;//跳過禁用測量值
		isRescuing=true;
	}

	/// <summary>
	/// Completion is credited only if the rescuer is still up and a teammate is still in range. The
	/// rescue count is then incremented, and every client is sent human.id to learn who rescued.
	/// </summary>
	void Rescued(){
		isRescuing=false;

		if(!human.isFellDown && !human.dead)
		if(human.humanActionTrigger.nearestTeammate!=null){

			human.gameManager.myGamePlayerDatas.rescues+=1;

			//**向他說 我救起你了  BeRescued();
			human.humanActionTrigger.nearestTeammate.photonView.RPC("BeRescued",PhotonTargets.All,human.id);

		}
	}

	//卸裝附身
	public bool UnloadEquipment(int equipmentBackpackIndex,int sortNum,bool isSell){
		// Returns false for an empty slot without any other effect.
		if(equipments[equipmentBackpackIndex]!=null){

			//sortNum =-1為死掉爆炸 散開
			Vector3 tempPosition=Vector3.zero;
			if(sortNum==-1){
				// With sortNum -1 the drop lands at a random point within 5 units of the human
				// horizontally and 1 unit above it: a unit-circle sample of (0.2, -0.4) gives
				// offset (1, 1, -2). Other values use the grid from GetSortPosition.
				tempPosition=Random.insideUnitCircle;tempPosition.z=tempPosition.y;
				tempPosition.y=1f;tempPosition.x*=5f;tempPosition.z*=5f;tempPosition+=transform.position;
			}
			else
				tempPosition=GetSortPosition(sortNum)+transform.position;

			//裝備屬性
			int _Add_Hp=equipments[equipmentBackpackIndex].base_hp;
			int _Add_WeaponAtkPercent=equipments[equipmentBackpackIndex].base_weaponAtkPercent;
			int _Add_WeaponReloadSpeedPercent=equipments[equipmentBackpackIndex].base_weaponReloadSpeedPercent;
			int _Add_WeaponAccuracyPercent=equipments[equipmentBackpackIndex].base_weaponAccuracyPercent;
			int _Add_Crit=equipments[equipmentBackpackIndex].base_crit;
			int _Add_CritDamage=equipments[equipmentBackpackIndex].base_critDamage;
			int _Add_DefensePercent=equipments[equipmentBackpackIndex].base_defensePercent;
			int _Add_ViewPercent=equipments[equipmentBackpackIndex].base_viewPercent;
			int _Add_HitRatePercent=equipments[equipmentBackpackIndex].base_hitRatePercent;

			//卸技能
			if(equipments[equipmentBackpackIndex].skillProprety.skillType!=ESkillType.None){
				// Removing the stored skill, whose index was set on equip, drops this slot's
				// skill.
				humanProperty.RemoveSkill(equipments[equipmentBackpackIndex].skillProprety);
			}

			//裝備下墜        isFell
			if(!isSell && tempPosition.y<=100f)//若拿來出售 不會掉到地面
				InstantiateItem_Request((int)equipments[equipmentBackpackIndex].gameItemName,1,tempPosition);
				
			// The menu is closed before the component is destroyed.
			if(human.isMine && !human.isAI){
				humanPlayerControl.gameItemButtonCenter.equipmentBackpackMenu.CloseEquipmentBackpackUI(equipmentBackpackIndex);
			}

			//移除
			Destroy(equipments[equipmentBackpackIndex]);
			// The slot is cleared before move speed is recomputed, so the highest value comes from
			// the remaining items only: with 20 and 10 equipped, removing the 20 passes 10 to
			// RemoveProperty.
			equipments[equipmentBackpackIndex]=null;

			int _Add_MoveSpeedPercent=0;
			for(int i=0;i<equipments.Length;i++){
				if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
					_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
				}
			}

			//減去屬性
			humanProperty.RemoveProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);


			// Remote copies are told which slot to clear. They only mirror the stat change, since
			// the drop itself is requested here.
			if(photonView.isMine)
				photonView.RPC("RPCUnloadEquipment",PhotonTargets.Others,tempPosition,equipmentBackpackIndex);
			return true;
		}
		return false;
	}

	[PunRPC]
	public void RPCUnloadEquipment(Vector3 position,int equipmentBackpackIndex){

		//裝備屬性
		int _Add_Hp=equipments[equipmentBackpackIndex].base_hp;
		// Same removal as UnloadEquipment without the drop, UI or further RPC. It reads the slot
		// directly, so it expects the slot to still be filled on this client.
		int _Add_WeaponAtkPercent=equipments[equipmentBackpackIndex].base_weaponAtkPercent;
		int _Add_WeaponReloadSpeedPercent=equipments[equipmentBackpackIndex].base_weaponReloadSpeedPercent;
		int _Add_WeaponAccuracyPercent=equipments[equipmentBackpackIndex].base_weaponAccuracyPercent;
		int _Add_Crit=equipments[equipmentBackpackIndex].base_crit;
		int _Add_CritDamage=equipments[equipmentBackpackIndex].base_critDamage;
		int _Add_DefensePercent=equipments[equipmentBackpackIndex].base_defensePercent;
		int _Add_ViewPercent=equipments[equipmentBackpackIndex].base_viewPercent;
		int _Add_HitRatePercent=equipments[equipmentBackpackIndex].base_hitRatePercent;
		
		//卸技能
		if(equipments[equipmentBackpackIndex].skillProprety.skillType!=ESkillType.None){
			humanProperty.RemoveSkill(equipments[equipmentBackpackIndex].skillProprety);
		}
		
		//移除
		Destroy(equipments[equipmentBackpackIndex]);
		// Nulling the slot before the scan makes the move-speed value reflect the remaining items,
		// as on the owner.
		equipments[equipmentBackpackIndex]=null;
		
		int _Add_MoveSpeedPercent=0;
		for(int i=0;i<equipments.Length;i++){
			if(equipments[i]!=null && equipments[i].base_moveSpeedPercent>_Add_MoveSpeedPercent){
				_Add_MoveSpeedPercent=equipments[i].base_moveSpeedPercent;
			}
		}
		
		//減去屬性
		humanProperty.RemoveProperty(_Add_Hp,_Add_WeaponAtkPercent,_Add_WeaponReloadSpeedPercent,_Add_WeaponAccuracyPercent,_Add_Crit,_Add_CritDamage,_Add_DefensePercent,_Add_MoveSpeedPercent,_Add_ViewPercent,_Add_HitRatePercent);

	}

	public void ReloadWeapon(int buttonIndex){
		// Skips empty slots and slots without a spawned weapon.
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName!=0 && gameBackpackItemInfos_Weapon[buttonIndex].weapon!=null)
		gameBackpackItemInfos_Weapon[buttonIndex].weapon.Reload(buttonIndex);
	}

	//卸裝 傳出物件
	public bool UnloadWeapon(int buttonIndex,bool unloadAll,int sortNum,bool isSell){
		if(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName!=0){

			// The Pistol in slot 0 can never be dropped, so false is returned.
			if(buttonIndex==0 && gameBackpackItemInfos_Weapon[buttonIndex].gameItemName==GameItemName.Pistol){
				return false;
			}

			GameBackpackItemInfo outWeapn=new GameBackpackItemInfo();
			outWeapn.gameItemName=gameBackpackItemInfos_Weapon[buttonIndex].gameItemName;

			int unloadMagazineCount=0;//卸下幾個彈匣

			// Amount dropped for a partial unload, per weapon type.
			switch(outWeapn.gameItemName){
			case GameItemName.Shotgun:
				unloadMagazineCount=2;
				break;
			case GameItemName.AK47:
				unloadMagazineCount=12;
				break;
			case GameItemName.GatlingGun:
				unloadMagazineCount=15;
				break;
			case GameItemName.RPG:
				unloadMagazineCount=1;
				break;
			case GameItemName.Molotov:
				unloadMagazineCount=3;
				break;
			case GameItemName.SniperRifle:
				unloadMagazineCount=2;
				break;
			case GameItemName.Revolver:
				unloadMagazineCount=6;
				break;
			case GameItemName.SawnOffShotgun:
				unloadMagazineCount=2;
				break;
			case GameItemName.SniperRifle2:
				unloadMagazineCount=3;
				break;
			}

			//計算卸裝量
			if(unloadAll){
				// unloadAll drops the whole stored count.
				outWeapn.itemCountOrAmmo=gameBackpackItemInfos_Weapon[buttonIndex].itemCountOrAmmo;
			}
			else if((int)gameBackpackItemInfos_Weapon[buttonIndex].itemCountOrAmmo-unloadMagazineCount<=0){
				// If the count does not exceed one portion, all of it goes: an AK47 with 8 drops
				// 8, while one with 50 drops 12 and keeps 38.
				outWeapn.itemCountOrAmmo=gameBackpackItemInfos_Weapon[buttonIndex].itemCountOrAmmo;
			}
			else{
				outWeapn.itemCountOrAmmo=unloadMagazineCount;
			}
			
			
			
			switch(gameBackpackItemInfos_Weapon[buttonIndex].gameItemName){
			case GameItemName.Shotgun: case GameItemName.AK47: case GameItemName.GatlingGun: case GameItemName.Molotov: case GameItemName.RPG: case GameItemName.SniperRifle: case GameItemName.Revolver: case GameItemName.SawnOffShotgun: case GameItemName.SniperRifle2:
				// Pistol is not in this list, so its count is never reduced here.
				gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity-=outWeapn.itemCountOrAmmo;
				
				//卸裝過後，剩餘彈量即為總彈量，否則某些武器可卸兩次，又卸兩次     又卸總量（20-2*2=16）、又卸總量（20-2*3=14）....
				gameBackpackItemInfos_Weapon[buttonIndex].itemCountOrAmmo=gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity;
				// bandolierAmmunitionQuantity is lowered to the remaining total whenever it would
				// exceed it.
				if(gameBackpackItemInfos_Weapon[buttonIndex].weapon.bandolierAmmunitionQuantity>gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity){
					gameBackpackItemInfos_Weapon[buttonIndex].weapon.bandolierAmmunitionQuantity=gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity;
				}
				break;
			}
			
			
			//若卸完了，則兵器全鎖，沒卸完則更新備彈數字
			if(gameBackpackItemInfos_Weapon[buttonIndex].itemCountOrAmmo==0){

				// With nothing left the weapon plays its throw-down effect and the slot is
				// cleared; otherwise only the button count changes.
				ThrowDownItemEffect(buttonIndex);

				ClearWeaponInfo(buttonIndex);
			}
			else{
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(buttonIndex,gameBackpackItemInfos_Weapon[buttonIndex].weapon.ownAmmunitionQuantity, gameBackpackItemInfos_Weapon[buttonIndex].weapon.bandolierAmmunitionQuantity);
			}

			//裝備下墜        isFell

			Vector3 tempPosition=Vector3.zero;
			// Position rules are the same as in UnloadEquipment.
			if(sortNum==-1){ 
				tempPosition=Random.insideUnitCircle;tempPosition.z=tempPosition.y;
				tempPosition.y=1f;tempPosition.x*=5f;tempPosition.z*=5f;tempPosition+=transform.position;
			}
			else
				tempPosition=GetSortPosition(sortNum)+transform.position;

			//若移除掉的備彈量都變無，就不再生產物件了
			if((int)outWeapn.itemCountOrAmmo>0){
				// The dropped amount is capped with the same per-weapon limits as a pickup, so a
				// dropped item never holds more than a pickup would accept.
				switch(outWeapn.gameItemName){
				case GameItemName.Shotgun:
					if((int)outWeapn.itemCountOrAmmo>20)outWeapn.itemCountOrAmmo=20;
					break;
				case GameItemName.AK47:
					if((int)outWeapn.itemCountOrAmmo>120)outWeapn.itemCountOrAmmo=120;
					break;
				case GameItemName.GatlingGun:
					if((int)outWeapn.itemCountOrAmmo>150)outWeapn.itemCountOrAmmo=150;
					break;
				case GameItemName.RPG:
					if((int)outWeapn.itemCountOrAmmo>10)outWeapn.itemCountOrAmmo=10;
					break;
				case GameItemName.Molotov:
					if((int)outWeapn.itemCountOrAmmo>30)outWeapn.itemCountOrAmmo=30;
					break;
				case GameItemName.SniperRifle:
					if((int)outWeapn.itemCountOrAmmo>20)outWeapn.itemCountOrAmmo=20;
					break;
				case GameItemName.Revolver:
					if((int)outWeapn.itemCountOrAmmo>60)outWeapn.itemCountOrAmmo=60;
					break;
				case GameItemName.SawnOffShotgun:
					if((int)outWeapn.itemCountOrAmmo>20)outWeapn.itemCountOrAmmo=20;
					break;
				case GameItemName.SniperRifle2:
					if((int)outWeapn.itemCountOrAmmo>45)outWeapn.itemCountOrAmmo=45;
					break;
				}

				// Sold items and positions above height 100 spawn nothing, though the slot was
				// still reduced.
				if(!isSell && tempPosition.y<=100f)//若拿來出售 不會掉到地面
					InstantiateItem_Request((int)outWeapn.gameItemName,outWeapn.itemCountOrAmmo,tempPosition);
			}
			return true;
		}
		return false;
	}

	public bool UnloadHeal(int buttonIndex,bool unloadAll,int sortNum,bool isSell){
		// A heal slot counts as filled when its count is nonzero; a zero count returns false.
		if(gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo!=0){
			
			GameBackpackItemInfo outHeal=new GameBackpackItemInfo();
			outHeal.gameItemName=gameBackpackItemInfos_Heal[buttonIndex].gameItemName;
			
			// Partial drops of heal items are always one unit.
			int unloadMagazineCount=0;//卸下幾個彈匣
			
			switch(outHeal.gameItemName){
			case GameItemName.EnergyDrink:case GameItemName.Bandage:case GameItemName.Medkit:
				unloadMagazineCount=1;
				break;
			}
			
			//計算卸裝量
			if(unloadAll){
				outHeal.itemCountOrAmmo=gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo;
			}
			else if((int)gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo-unloadMagazineCount<0){
				// When the count is already below one portion, the whole count is dropped.
				outHeal.itemCountOrAmmo=gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo;
			}
			else{
				outHeal.itemCountOrAmmo=unloadMagazineCount;
			}
			
			
			
			// The subtracted slot is buttonIndex, while the button refreshed is chosen by item
			// name. The two agree because each heal slot holds one fixed item (0 Medkit, 1
			// Bandage, 2 EnergyDrink).
			switch(gameBackpackItemInfos_Heal[buttonIndex].gameItemName){
			case GameItemName.EnergyDrink:
				gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo-=outHeal.itemCountOrAmmo;
				
				if(human.isMine && !human.isAI){
					humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(6,gameBackpackItemInfos_Heal[2].itemCountOrAmmo);
				}
				break;
			case GameItemName.Bandage:
				gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo-=outHeal.itemCountOrAmmo;
				
				if(human.isMine && !human.isAI){
					humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(5,gameBackpackItemInfos_Heal[1].itemCountOrAmmo);
				}
				break;
			case GameItemName.Medkit:
				gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo-=outHeal.itemCountOrAmmo;
				
				if(human.isMine && !human.isAI){
					humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(4,gameBackpackItemInfos_Heal[0].itemCountOrAmmo);
				}
				break;
			}
			
			
			//若卸完了，則兵器全鎖，沒卸完則更新備彈數字
			if(gameBackpackItemInfos_Heal[buttonIndex].itemCountOrAmmo==0){
				// ClearHealInfo only resets the button and tells the other clients, since the
				// count is already zero.
				ClearHealInfo(buttonIndex);
			}
			
			//裝備下墜        isFell
			Vector3 tempPosition=Vector3.zero;
			if(sortNum==-1){
				tempPosition=Random.insideUnitCircle;tempPosition.z=tempPosition.y;
				tempPosition.y=1f;tempPosition.x*=5f;tempPosition.z*=5f;tempPosition+=transform.position;
			}
			else
				tempPosition=GetSortPosition(sortNum)+transform.position;

			if(!isSell && tempPosition.y<=100f)//若拿來出售 不會掉到地面
				InstantiateItem_Request((int)outHeal.gameItemName,outHeal.itemCountOrAmmo,tempPosition);


			return true;
		}
		return false;
	}


	public void InstantiateItem_Request(int gameItemName,int itemCountOrAmmo,Vector3 instantiatePosition){

		// Drops are spawned only by the master client; any other client forwards the request.
		if(!PhotonNetwork.isMasterClient){
			photonView.RPC("InstantiateItem_MasterClient",PhotonTargets.MasterClient,gameItemName,itemCountOrAmmo,instantiatePosition);
		}
		else{
			InstantiateItem_MasterClient(gameItemName,itemCountOrAmmo,instantiatePosition);
		}

	}

	[PunRPC]
	public void InstantiateItem_MasterClient(int gameItemName,int itemCountOrAmmo,Vector3 instantiatePosition){
		// The master creates the item and initialises it from its equipment if it has one,
		// otherwise with the count. It then sends the item's id so every client creates the item
		// under the same id.
		GameItem gameItem=human.createManager.InstantiateItem((GameItemName)gameItemName,instantiatePosition);
		if(gameItem.equipment!=null)
			gameItem.Initialized(gameItem.equipment,human.gameCamera);
		else
			gameItem.Initialized(itemCountOrAmmo,human.gameCamera);

		photonView.RPC("InstantiateItem_Clinet",PhotonTargets.Others,gameItem.id,(int)gameItem.gameItemName,itemCountOrAmmo,instantiatePosition);
	}


	[PunRPC]
	public void InstantiateItem_Clinet(int gameItemId,int gameItemName,int itemCountOrAmmo,Vector3 instantiatePosition){
		// Remote clients create the item with the master's id, so later references by id match
		// across clients.
		GameItem gameItem=human.createManager.InstantiateItem(gameItemId,(GameItemName)gameItemName,instantiatePosition);
		if(gameItem.equipment!=null)
			gameItem.Initialized(gameItem.equipment,human.gameCamera);
		else
			gameItem.Initialized(itemCountOrAmmo,human.gameCamera);
	}


	[PunRPC]
	public void ThrowDownItemEffect(int index){
		// Plays only while the slot still has a spawned weapon; the owner relays it so others play
		// it on their copy.
		if(gameBackpackItemInfos_Weapon[index].weapon!=null){
			gameBackpackItemInfos_Weapon[index].weapon.gameObject.AddComponent<ThrowDownItemEffect>().ThrowDown(gameBackpackItemInfos_Weapon[index].weapon.myMeshRenderers);
			if(photonView.isMine)photonView.RPC("ThrowDownItemEffect",PhotonTargets.Others,index);
		}
	}


	//清除武器資訊
	[PunRPC]
	public void ClearWeaponInfo(int itemIndex){

		// Only Revolver and SawnOffShotgun count as handguns here; a Pistol slot takes the
		// non-handgun path below.
		bool isHandGun=false;

		switch(gameBackpackItemInfos_Weapon[itemIndex].gameItemName){
		case GameItemName.Revolver: case GameItemName.SawnOffShotgun:
			isHandGun=true;
			break;
		}

		// A fresh GameBackpackItemInfo leaves the name at zero, which the other methods treat as
		// an empty slot.
		gameBackpackItemInfos_Weapon[itemIndex]=new GameBackpackItemInfo();

		// The fire control system is left with no active weapon until another is equipped.
		human.humanFireControlSystem.weapon=null;

		// The owner relays the clear; receivers run the same reset but do not relay it again.
		if(photonView.isMine)photonView.RPC("ClearWeaponInfo",PhotonTargets.Others,itemIndex);
		
		if(human.isMine && !human.isAI){
			if(!isHandGun){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonSprite(itemIndex,gameBackpackItemInfos_Weapon[itemIndex].gameItemName);
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(itemIndex,0);
				humanPlayerControl.gameItemButtonCenter.ButtonUnlock(itemIndex);
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(itemIndex,0);
			}
			else{//若是副武器則補回手槍
				// Losing a Revolver or SawnOffShotgun gives back an infinite Pistol with a count
				// of 99. GetItem places it in slot 0, which is now empty.
				GameBackpackItemInfo getGameBackpackItemInfo=new GameBackpackItemInfo();
				getGameBackpackItemInfo.gameItemName=GameItemName.Pistol;
				getGameBackpackItemInfo.isInfinite=true;
				getGameBackpackItemInfo.itemCountOrAmmo=99;

				GetItem(getGameBackpackItemInfo);
			}
		}


	}

	//清除回復資訊
	[PunRPC]
	public void ClearHealInfo(int itemIndex){

		// Only the owning human updates button itemIndex + 4 and tells the other clients.
		if(human.isMine){
			if(!human.isAI){
				humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(itemIndex+4,0);
			}
			
			photonView.RPC("ClearHealInfo",PhotonTargets.Others,itemIndex);
		}



	}

	public void UnloadAll(){

		if(photonView.isMine){

			// The running count doubles as the grid position, so each dropped item takes the next
			// cell of GetSortPosition; two equipment drops put the first weapon drop at cell 2.
			int unloadedCount=0;

			// Equipment goes first, then weapons with their full counts, then heal items. A slot-0
			// Pistol and empty slots return false and take no cell.
			for(int i=0;i<equipments.Length;i++){
				unloadedCount+=UnloadEquipment(i,unloadedCount,false)?1:0;
			}
			for(int i=0;i<gameBackpackItemInfos_Weapon.Length;i++){//武器欄
				unloadedCount+=UnloadWeapon(i,true,unloadedCount,false)?1:0;
			}
			for(int i=0;i<gameBackpackItemInfos_Heal.Length;i++){//回復欄
				unloadedCount+=UnloadHeal(i,true,unloadedCount,false)?1:0;
			}

		}
	}

	//裝備欄位----主----副----回復
	public int OwnItemsCount(){
		// Counts occupied equipment slots, weapon slots other than a slot-0 Pistol, and heal slots
		// with a nonzero count.
		int i=0;

		for(int equipmentIndex=0;equipmentIndex<equipments.Length;equipmentIndex++){
			if(equipments[equipmentIndex]!=null)i++;
		}
	
		for(int weaponIndex=0;weaponIndex<gameBackpackItemInfos_Weapon.Length;weaponIndex++){
			if(gameBackpackItemInfos_Weapon[weaponIndex].gameItemName != 0){//主欄
				if(weaponIndex==0){
					if(gameBackpackItemInfos_Weapon[weaponIndex].gameItemName!=GameItemName.Pistol)i++;//副欄
				}
				else i++;
			}
		}

		for(int healIndex=0;healIndex<gameBackpackItemInfos_Heal.Length;healIndex++){//回復欄
			if(gameBackpackItemInfos_Heal[healIndex].itemCountOrAmmo != 0)i++;
		}

		return i;
	}


	//玩家取消回復
	public void CancelHealing(){
		// Clears both pending heals, so no count is consumed and no heal is applied.
		isHealing=false;
		CancelInvoke("UseBandage");
		CancelInvoke("UseMedkit");
		// The bar is closed along with the bandage sound, since the timed use will not complete.
		healing_ProgressBarUI.Close();
		human.humanAudio.StopBandage();
	}

	//玩家取消搶救
	public void CancelRescuing(){
		// The teammate's owner is told to cancel only while this human is up and a teammate is
		// still in range.
		isRescuing=false;
		CancelInvoke("Rescued");
		healing_ProgressBarUI.Close();
		if(!human.isFellDown && !human.dead)
			if(human.humanActionTrigger.nearestTeammate!=null){

				//**傳輸中斷標記
				human.humanActionTrigger.nearestTeammate.photonView.RPC("CancelRescuing",human.humanActionTrigger.nearestTeammate.photonView.owner);

			}
	}

	void Update(){
		//玩家取消回復
		if(isHealing){
			// Healing stops on death, on falling down, or on any touch of the item buttons or the
			// joystick.
			if(human.dead || human.isFellDown ||humanPlayerControl.gameItemButtonCenter.isTouching || humanPlayerControl.mobileController.isTouchingJoystick){
				CancelHealing();
			}
		}

		//玩家取消搶救
		if(isRescuing){
			// Rescuing also stops when the teammate leaves range, dies, or is no longer down.
			if(human.dead || human.isFellDown || humanPlayerControl.gameItemButtonCenter.isTouching || humanPlayerControl.mobileController.isTouchingJoystick || human.humanActionTrigger.nearestTeammate==null || human.humanActionTrigger.nearestTeammate.dead || !human.humanActionTrigger.nearestTeammate.isFellDown){
				CancelRescuing();
			}
		}


	}

	Vector3 GetSortPosition(int sortNum){
		Vector3 result=Vector3.zero;
		// sortNum is split into a column (remainder by 4) and a row (quotient by 4). sortNum 5
		// gives column 1 and row 1, so the offset is (-1.5, 1, -1.5). From sortNum 16 on the row
		// has no case and z stays 0.
		int x=sortNum%4;
		int z=Mathf.FloorToInt(sortNum/4f);
		
		switch(x){
		case 0:
			result.x=-4.5f;break;
		case 1:
			result.x=-1.5f;break;
		case 2:
			result.x=1.5f;break;
		case 3:
			result.x=4.5f;break;
		}
		
		switch(z){
		case 0:
			result.z=-4.5f;break;
		case 1:
			result.z=-1.5f;break;
		case 2:
			result.z=1.5f;break;
		case 3:
			result.z=4.5f;break;
		}
		result.y=1f;
		return result;

	}


}
