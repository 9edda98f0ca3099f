/*
 * Creates an NGUI label above its GameObject and fills it with markup text describing a
 * consumable, weapon, piece of gear or vehicle. Each Initialized overload clones the
 * itemDescriptionUI prefab at height above the object, hides it and reparents it under the object
 * tagged ItemDescriptionRoot. It then passes a string built by the private Get helpers to SetText.
 * UpdatePosition and DestroyUI use nowItemDescriptionUI without a null check, so an Initialized
 * overload has to run before them, while Show and Hide do nothing until then. Text is chosen by
 * comparing Localization.language with "English", and any other value gives the Chinese strings.
 */
using UnityEngine;

/// <summary>
/// Builds the floating NGUI label for an item or vehicle, in English or Chinese depending on
/// Localization.language.
/// </summary>
public class ItemDescription : MonoBehaviour
{

		/// <summary>
		/// Prefab cloned by every Initialized overload; the clone, not this asset, is stored in
		/// nowItemDescriptionUI and receives all later calls.
		/// </summary>
		[SerializeField]
		private ItemDescriptionUI itemDescriptionUI;
		/// <summary>
		/// Holds only the most recent clone; a second Initialized call overwrites it, so Show,
		/// Hide, UpdatePosition and DestroyUI then reach only the newest label.
		/// </summary>
		private ItemDescriptionUI nowItemDescriptionUI;
		/// <summary>
		/// Vertical offset in world units above this transform, used at creation, in UpdatePosition
		/// and by FollowTarget for vehicles; height 2 at position (0,0,0) puts the label at
		/// (0,2,0).
		/// </summary>
		[SerializeField]
		private float height;

		/// <summary>
		/// Item-only label: the text is just the name and description block from GetGameItemName,
		/// with no equipment stats.
		/// </summary>
		public void Initialized(GameItemName gameItemName)
		{
				// The label is created once per Initialized call; calling it again leaves the
				// earlier label in the scene.
				nowItemDescriptionUI = Instantiate(itemDescriptionUI, transform.position + Vector3.up * height, transform.rotation);
				// Hide runs before reparenting so the label stays inactive until Show; because
				// Hide checks activeSelf, it only changes anything if the prefab was saved active.
				Hide();
				// FindWithTag returns null when no object carries the tag, in which case reading
				// .transform throws and the rest of this method, including SetText, does not run.
				nowItemDescriptionUI.transform.parent = GameObject.FindWithTag("ItemDescriptionRoot").transform;
				// Scale is reset after reparenting because assigning transform.parent keeps the
				// world scale, which would otherwise leave a local scale derived from the root's
				// scale.
				nowItemDescriptionUI.transform.localScale = Vector3.one;
				// The 45/45 tilt keeps every label at the same fixed angle.
				nowItemDescriptionUI.transform.localEulerAngles = new Vector3(45f, 45f, 0f);
				// str starts empty and the name block is appended; the Equipment overload appends
				// its stats and skill after the same start.
				string str = string.Empty;
				str += GetGameItemName(gameItemName);
				nowItemDescriptionUI.SetText(str);
		}

		/// <summary>
		/// Equipment label: name block, then a stat line from GetEquipmentBaseProperty, then an
		/// optional passive-skill line from GetEquipmentSkill, each block starting on a new line
		/// with its own markup prefix.
		/// </summary>
		public void Initialized(GameItemName gameItemName, Equipment equipment)
		{
				nowItemDescriptionUI = Instantiate(itemDescriptionUI, transform.position + Vector3.up * height, transform.rotation);
				Hide();
				nowItemDescriptionUI.transform.parent = GameObject.FindWithTag("ItemDescriptionRoot").transform;
				nowItemDescriptionUI.transform.localScale = Vector3.one;
				nowItemDescriptionUI.transform.localEulerAngles = new Vector3(45f, 45f, 0f);
				string str = string.Empty;
				str += GetGameItemName(gameItemName);
				// Order sets the layout: the stat line comes first, so a skill block, when
				// present, always sits below it.
				str += GetEquipmentBaseProperty(equipment);
				str += GetEquipmentSkill(equipment);
				nowItemDescriptionUI.SetText(str);
		}

		/// <summary>
		/// Vehicle label: no GameItemName is involved, and the text comes only from GetCarInfo.
		/// </summary>
		public void Initialized(CarType carType)
		{
				nowItemDescriptionUI = Instantiate(itemDescriptionUI, transform.position + Vector3.up * height, transform.rotation);
				Hide();
				nowItemDescriptionUI.transform.parent = GameObject.FindWithTag("ItemDescriptionRoot").transform;
				nowItemDescriptionUI.transform.localScale = Vector3.one;
				nowItemDescriptionUI.transform.localEulerAngles = new Vector3(45f, 45f, 0f);
				// Only vehicle labels follow their target; item labels stay put unless
				// UpdatePosition is called.
				nowItemDescriptionUI.FollowTarget(transform, height);
				string str = GetCarInfo(carType);
				nowItemDescriptionUI.SetText(str);
		}

		/// <summary>
		/// Moves the label back to height above the current position, which item labels need
		/// whenever their object moves; throws if no Initialized call has set nowItemDescriptionUI.
		/// </summary>
		public void UpdatePosition()
		{
				nowItemDescriptionUI.transform.position = transform.position + Vector3.up * height;
		}

		/// <summary>
		/// size is forwarded to SetSize on the label, so a caller showing a label of a different
		/// size must Hide it first.
		/// </summary>
		public void Show(float size)
		{
				// Size is applied only when going from hidden to shown, so calling this again
				// while visible does not resize.
				if (nowItemDescriptionUI != null && !nowItemDescriptionUI.gameObject.activeSelf)
				{
						nowItemDescriptionUI.gameObject.SetActive(true);
						nowItemDescriptionUI.SetSize(size);
				}
		}

		/// <summary>
		/// Does nothing before an Initialized call, because of the null check, or when the label is
		/// already inactive.
		/// </summary>
		public void Hide()
		{
				if (nowItemDescriptionUI != null && nowItemDescriptionUI.gameObject.activeSelf)
				{
						nowItemDescriptionUI.gameObject.SetActive(false);
				}
		}

		/// <summary>
		/// Removes only the label from the latest Initialized call; labels from earlier calls stay
		/// in the scene.
		/// </summary>
		public void DestroyUI()
		{
				// Throws if no Initialized call ran first.
				Destroy(nowItemDescriptionUI.gameObject);
		}

		//获取装备技能属性
		private string GetEquipmentSkill(Equipment equipment)
		{
				// SkillType.None adds nothing, so no "Passive" line appears.
				if (equipment.skillProprety.skillType == SkillType.None)
				{
						return string.Empty;
				}
				// Text in square brackets is NGUI markup: [i] is italic, [RRGGBBAA] is a colour
				// and [b] is bold.
				string str = "\n[i]";
				// Only the exact string "English" selects English text; every other language value
				// falls to the Chinese strings.
				if (Localization.language == "English")
				{
						str += "Passive：";
				}
				else
				{
						str += "被动技能：";
				}
				// Skill types other than Poison and Ice leave just the "Passive" heading with no
				// text after it.
				switch (equipment.skillProprety.skillType)
				{
						case SkillType.Poison:
								if (Localization.language == "English")
								{
										// damage is the amount lost per 2-second tick, while the 2
										// and 10 seconds are fixed text; damage 3 reads "losing 3
										// health every 2 sec".
										str += "[FF00EDFF]Poison enemy, losing " + equipment.skillProprety.damage + " health every 2 sec. Last 10 sec";
								}
								else
								{
										str += "[FF00EDFF]武器使敌人每2秒损失" + equipment.skillProprety.damage + "点生命值，持续10秒";
								}
								break;
						case SkillType.Ice:
								if (Localization.language == "English")
								{
										// slowDonwPercent is printed with a space before the sign,
										// so 30 gives "30 %"; the 3 seconds and the 5% floor are
										// fixed text, not read from equipment.
										str += "[FFB900FF]Reduce the enemy's move speed by " + equipment.skillProprety.slowDonwPercent + " %, last 3 seconds, the minimum speed is 5%";
								}
								else
								{
										str += "[FFB900FF]武器使敌人降低" + equipment.skillProprety.slowDonwPercent + "%移动速度，最低降到5%，持续3秒";
								}
								break;
				}
				// Returned without closing the [i] or colour tags it opened.
				return str;
		}

		//获取装备基础属性
		private string GetEquipmentBaseProperty(Equipment equipment)
		{
				// Each non-zero stat is added followed by two spaces; if every stat is zero, only
				// the markup prefix is returned.
				string str = "\n[i][ffffff]";
				// Stats are appended in this fixed order, all on one line; base_hp 20 and
				// base_crit 5 give "HP +20  Crit +5%  ".
				if (equipment.base_hp != 0)
				{
						if (Localization.language == "English")
						{
								str += ("HP +" + equipment.base_hp);
								str += "  ";
						}
						else
						{
								str += ("生命值+" + equipment.base_hp);
								str += "  ";
						}
				}
				if (equipment.base_weaponAtkPercent != 0)
				{
						if (Localization.language == "English")
						{
								// The vehicle damage bonus is shown as double the value; 10 is
								// shown as 10% against people and 20% against vehicles.
								str += ("Increase Weapons' damage to man by " + equipment.base_weaponAtkPercent + "%, to vehicles by " + (equipment.base_weaponAtkPercent * 2) + "%");
								str += "  ";
						}
						else
						{
								str += ("武器对人伤害+" + equipment.base_weaponAtkPercent + "%，对载具伤害+" + (equipment.base_weaponAtkPercent * 2) + "%");
								str += "  ";
						}
				}
				if (equipment.base_weaponReloadSpeedPercent != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Weapon loading speed +" + equipment.base_weaponReloadSpeedPercent + "%");
								str += "  ";
						}
						else
						{
								str += ("武器装填速度+" + equipment.base_weaponReloadSpeedPercent + "%");
								str += "  ";
						}
				}
				if (equipment.base_weaponAccuracyPercent != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Weapon precision +" + equipment.base_weaponAccuracyPercent + "%");
								str += "  ";
						}
						else
						{
								str += ("武器精准度+" + equipment.base_weaponAccuracyPercent + "%");
								str += "  ";
						}
				}
				if (equipment.base_crit != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Crit +" + equipment.base_crit + "%");
								str += "  ";
						}
						else
						{
								str += ("暴击率+" + equipment.base_crit + "%");
								str += "  ";
						}
				}
				if (equipment.base_critDamage != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Crit damage +" + equipment.base_critDamage + "%");
								str += "  ";
						}
						else
						{
								str += ("暴击伤害+" + equipment.base_critDamage + "%");
								str += "  ";
						}
				}
				if (equipment.base_defensePercent != 0)
				{
						if (Localization.language == "English")
						{
								// The text carries its own minus sign, so a value of 10 reads
								// "Reduce getting damage by -10%".
								str += ("Reduce getting damage by -" + equipment.base_defensePercent + "%");
								str += "  ";
						}
						else
						{
								str += ("受到伤害减少-" + equipment.base_defensePercent + "%");
								str += "  ";
						}
				}
				if (equipment.base_moveSpeedPercent != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Movement speed +" + equipment.base_moveSpeedPercent + "%(Not superimposed)");
								str += "  ";
						}
						else
						{
								str += ("移动速度+" + equipment.base_moveSpeedPercent + "%(不可叠加)");
								str += "  ";
						}
				}
				if (equipment.base_viewPercent != 0)
				{
						if (Localization.language == "English")
						{
								str += ("visual field +" + equipment.base_viewPercent + "%");
								str += "  ";
						}
						else
						{
								str += ("可视距离+" + equipment.base_viewPercent + "%");
								str += "  ";
						}
				}
				if (equipment.base_hitRatePercent != 0)
				{
						if (Localization.language == "English")
						{
								str += ("Hit rate +" + equipment.base_hitRatePercent + "%");
								str += "  ";
						}
						else
						{
								str += ("命中率+" + equipment.base_hitRatePercent + "%");
								str += "  ";
						}
				}
				// The two spaces after the last stat are kept in the returned text.
				return str;
		}

		/// <summary>
		/// Returns a bold name followed by an italic description block; weapons and consumables
		/// carry their stats written out in both languages.
		/// </summary>
		private string GetGameItemName(GameItemName gameItemName)
		{
				// Each case closes [b] itself, and the [/b] added after the switch is extra; names
				// with no case end up as "[b][/b]".
				string str = "[b]";
				// For the Localization.Get cases, only the looked-up text can close [b] before the
				// final [/b].
				switch (gameItemName)
				{
						case GameItemName.EnergyDrink:
								if (Localization.language == "English")
								{
										str += "Energy drink[/b][i]\nRestores your health 3% per second, increasing movement speed 30% last 10 sec";
								}
								else
								{
										str += "能量饮料[/b][i]\n每秒恢复3%生命值，移动速度提高30%，持续10秒";
								}
								break;
						case GameItemName.Bandage:
								if (Localization.language == "English")
								{
										str += "Bandage[/b][i]\nRecover 35% health in 4 seconds";
								}
								else
								{
										str += "绷带[/b][i]\n恢复35%生命值，需要包扎4秒";
								}
								break;
						case GameItemName.Medkit:
								if (Localization.language == "English")
								{
										str += "Medkit[/b][i]\nRecover 75% health in 7 seconds";
								}
								else
								{
										str += "医药包[/b][i]\n恢复75%生命值，需要治疗7秒";
								}
								break;
						case GameItemName.Shotgun:
								if (Localization.language == "English")
								{
										str += "Shotgun[/b][i]\nATK: 12\nMagazine size: 2\nReload: 2 sec\nHit rate: 50%\nBullet speed: 105m/s";
								}
								else
								{
										str += "霰弹枪[/b][i]\n武器攻击力：12\n弹夹容量2发\n装填4秒\n命中率50%\n子弹速度：105米/秒";
								}
								break;
						case GameItemName.AK47:
								if (Localization.language == "English")
								{
										str += "AK47[/b][i]\nATK: 14\nMagazine size: 12\nReload: 5 sec\nHit rate: 75%\nBullet speed: 125m/s";
								}
								else
								{
										str += "AK47[/b][i]\n武器攻击力：14\n弹夹容量12发\n装填5秒\n命中率75%\n子弹速度：125米/秒";
								}
								break;
						case GameItemName.GatlingGun:
								if (Localization.language == "English")
								{
										str += "MachineGun[/b][i]\nATK: 10\nMagazine size: 15\nReload: 10 sec\nHit rate: 35%\nBullet speed: 105m/s";
								}
								else
								{
										str += "加特林[/b][i]\n武器攻击力：10\n弹夹容量15发\n装填10秒\n命中率35%\n子弹速度：105米/秒";
								}
								break;
						case GameItemName.RPG:
								if (Localization.language == "English")
								{
										str += "RPG[/b][i]\nATK: 47\nMagazine size: 1\nReload: 5 sec\nHit rate: 60%\nBullet speed: 105m/s";
								}
								else
								{
										str += "火箭发射器[/b][i]\n武器攻击力：47\n弹夹容量1发\n装填5秒\n命中率60%\n子弹速度：105米/秒";
								}
								break;
						case GameItemName.Molotov:
								if (Localization.language == "English")
								{
										str += "Molotov[/b][i]\nDamage 10 HP per second, last 10 seconds.\nDamage decrese 20% per second after leaving the fire";
								}
								else
								{
										str += "燃烧瓶[/b][i]\n对周围造成每秒10点的燃烧伤害，火焰持续10秒\n离开火焰后也会持续造成每秒递减20%的燃烧伤害，持续5秒";
								}
								break;
						case GameItemName.SniperRifle:
								if (Localization.language == "English")
								{
										str += "Sniper Rifle[/b][i]\nATK: 47\nMagazine size: 1\nReload: 3 sec\nHit rate: 80%\nBullet speed: 150m/s";
								}
								else
								{
										str += "狙击步枪[/b][i]\n武器攻击力：47\n弹夹容量1发\n装填3秒\n命中率80%\n子弹速度：150米/秒";
								}
								break;
						case GameItemName.SniperRifle2:
								if (Localization.language == "English")
								{
										str += "Bursts Sniper Rifle[/b][i]\nATK: 30\nMagazine size: 3\nReload: 3 sec\nHit rate: 80%\nBullet speed: 150m/s\nWon't cancel sniper view in 1.5 seconds";
								}
								else
								{
										str += "连发狙击步枪[/b][i]\n武器攻击力：30\n弹夹容量3发\n装填3秒\n命中率80%\n子弹速度：150米/秒\n1.5秒内连射不取消狙击视野";
								}
								break;
						case GameItemName.Revolver:
								if (Localization.language == "English")
								{
										str += "Revolver[/b][i]\nATK: 23\nMagazine size: 6\nReload: 6 sec\nHit rate: 60%\nReplace pistol\nBullet speed: 105m/s";
								}
								else
								{
										str += "左轮手枪[/b][i]\n武器攻击力：23\n弹夹容量6发\n装填6秒\n命中率60%\n替换默认手枪\n子弹速度：105米/秒";
								}
								break;
						case GameItemName.SawnOffShotgun:
								if (Localization.language == "English")
								{
										str += "Sawn Off Shotgun[/b][i]\nATK: 8\nMagazine size: 2\nReload: 4 sec\nHit rate: 50%\nReplace pistol\nBullet speed: 105m/s";
								}
								else
								{
										str += "短管散弹手枪[/b][i]\n武器攻击力：8\n弹夹容量2发\n装填4秒\n命中率50%\n替换默认手枪\n子弹速度：105米/秒";
								}
								break;
						//装备
						case GameItemName.Lv1_Cap:
								// Gear and attachments use Localization.Get, while weapons and
								// consumables have their text written directly in code.
								str += Localization.Get("Lv1 Helmet", true);//一级头盔
								break;
						case GameItemName.Lv2_Cap:
								str += Localization.Get("Lv2 Helmet", true);//二级头盔
								break;
						case GameItemName.Lv3_Cap:
								str += Localization.Get("Lv3 Helmet", true);//三级头盔
								break;
						case GameItemName.Lv1_Clothing:
								str += Localization.Get("Lv1 Armor", true);//一级防弹衣
								break;
						case GameItemName.Lv2_Clothing:
								str += Localization.Get("Lv2 Armor", true);//二级防弹衣
								break;
						case GameItemName.Lv3_Clothing:
								str += Localization.Get("Lv3 Armor", true);//三级防弹衣
								break;
						case GameItemName.Lv1_Shoes:
								str += Localization.Get("Lv1 Shoes", true);//一级鞋
								break;
						case GameItemName.Lv2_Shoes:
								str += Localization.Get("Lv2 Shoes", true);//二级鞋
								break;
						case GameItemName.Lv3_Shoes:
								str += Localization.Get("Lv3 Shoes", true);//三级鞋
								break;
						//配件
						case GameItemName.ArmourPiercingBullets:
								str += Localization.Get("Armour-Piercing Bullets", true);//穿甲弹
								break;
						case GameItemName.ElectricShockBullets:
								str += Localization.Get("Electric Shock Bullets", true);//电击弹
								break;
						case GameItemName.GunGrip:
								str += Localization.Get("Gun Grip", true);//握柄
								break;
						case GameItemName.GunSight:
								str += Localization.Get("Gun Sight", true);//准星
								break;
						case GameItemName.GunStock:
								str += Localization.Get("Gun Stock", true);//枪托
								break;
						case GameItemName.MercuryBullets:
								str += Localization.Get("Mercury Bullets", true);//水银弹
								break;
						case GameItemName.TacticalGloves:
								str += Localization.Get("Tactical Gloves", true);//战术指环
								break;
						case GameItemName.Telescope:
								str += Localization.Get("Telescope", true);//瞄准镜
								break;
				}
				// Appended in every branch, including no match, so a weapon's text ends with this
				// tag after its italic block.
				str += "[/b]";
				return str;
		}

		//获取载具
		private string GetCarInfo(CarType carType)
		{
				// Vehicle types with no case give an empty bold tag.
				string str = "[b]";
				// Every entry follows one layout: name, then [/b][i], then HP, top speed, seats
				// and any extra ability on separate lines.
				switch (carType)
				{
						case CarType.Small4x4:
								if (Localization.language == "English")
								{
										str += "Small 4x4[/b][i]\nHP: 100\nSpeed: 46km/h\n2 seat";
								}
								else
								{
										str += "小型四驱车[/b][i]\n生命值100\n最大时速46km/h\n核载2人";
								}
								break;
						case CarType.Troop:
								if (Localization.language == "English")
								{
										str += "Hummer[/b][i]\nHP: 150\nSpeed: 60km/h\n4 seat";
								}
								else
								{
										str += "军用悍马[/b][i]\n生命值150\n最大时速60km/h\n核载4人";
								}
								break;
						case CarType.Hovercraft:
								if (Localization.language == "English")
								{
										str += "Hovercraft[/b][i]\nHP: 150\nSpeed: 46km/h\n4 seat";
								}
								else
								{
										str += "气垫船[/b][i]\n生命值150\n最大时速46km/h\n核载4人";
								}
								break;
						case CarType.Evo:
								if (Localization.language == "English")
								{
										str += "Blue Freedom[/b][i]\nHP: 80\nSpeed: 60km/h\n2 seat\nN20 Turbo";
								}
								else
								{
										str += "蓝色自由[/b][i]\n生命值80\n最大时速60km/h\n核载2人\n可液氮加速";
								}
								break;
						case CarType.Bus:
								if (Localization.language == "English")
								{
										str += "Bus[/b][i]\nHP: 200\nSpeed: 46km/h\n10 seat";
								}
								else
								{
										str += "旅游大巴[/b][i]\n生命值200\n最大时速46km/h\n核载10人";
								}
								break;
						case CarType.Leap:
								if (Localization.language == "English")
								{
										str += "Jumper[/b][i]\nHP: 80\nSpeed: 56km/h\n4 seat\ncan jump";
								}
								else
								{
										str += "飞跃者[/b][i]\n生命值80\n最大时速56km/h\n核载4人\n可跳跃";
								}
								break;
						//摩托车系列
						case CarType.Motorbike_Blue:
								if (Localization.language == "English")
								{
										str += "Motorbike[/b][i]\nHP: 40\nSpeed: 70km/h\n1 seat\nN20 Turbo";
								}
								else
								{
										str += "蓝魔[/b][i]\n生命值40\n最大时速70km/h\n核载1人\n可液氮加速";
								}
								break;
						case CarType.Motorbike_Red:
								if (Localization.language == "English")
								{
										str += "Motorbike[/b][i]\nHP: 40\nSpeed: 70km/h\n1 seat\ncan jump";
								}
								else
								{
										str += "红魔[/b][i]\n生命值40\n最大时速70km/h\n核载1人\n可跳跃";
								}
								break;
				}
				// As in GetGameItemName, this trailing tag follows text that has already closed
				// bold in every listed case.
				str += "[/b]";
				return str;
		}
}
