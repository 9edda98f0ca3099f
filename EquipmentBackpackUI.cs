/*
 * Fills one backpack slot panel from an Equipment record using NGUI widgets.
 * SetEquipmentBackpackUI shows the root, sets the sprite and builds two strings, and Close hides
 * the root again. The name label gets a bold title from GetGameItemName, plus a description and
 * stat block for consumables and weapons. The property label gets the nonzero base stats from
 * GetEquipmentBaseProperty followed by the passive skill line from GetEquipmentSkill. Every text
 * is chosen by comparing Localization.language with "English"; any other language value gets the
 * Chinese text.
 */
using UnityEngine;

public class EquipmentBackpackUI : MonoBehaviour {

	public int equipmentbackpackIndex;
	[SerializeField]
	private GameObject root;
	[SerializeField]
	private UISprite equipmentTexture_UISprite;
	[SerializeField]
	private UILabel equipmentName_UILabel;
	[SerializeField]
	private UILabel equipmentProperty_UILabel;

	/// <summary>
	/// Activates the panel and overwrites all three widgets, so calling it again on a shown panel
	/// simply switches to another item. No null check is made on equipment or its skillProprety, so
	/// both must be set before the call.
	/// </summary>
	public void SetEquipmentBackpackUI(Equipment equipment){
		root.SetActive (true);
		// The sprite name is the enum member's name, so GameItemName.AK47 asks the NGUI atlas for
		// a sprite named "AK47"; atlas sprite names must match the enum names exactly for the icon
		// to appear.
		equipmentTexture_UISprite.spriteName = equipment.gameItemName.ToString ();
		equipmentName_UILabel.text = GetGameItemName (equipment.gameItemName);
		string temp = string.Empty;
		// Base stats come first; the skill text begins with its own newline, so it lands on a
		// separate line below the stat entries.
		temp += GetEquipmentBaseProperty (equipment);
		temp += GetEquipmentSkill (equipment);

		// The label receives the combined string in one assignment; NGUI reads the bracketed tags
		// in it as italic, bold and color markup rather than showing them.
		equipmentProperty_UILabel.text = temp;
	}

	/// <summary>
	/// Hides the panel only; the next SetEquipmentBackpackUI call reactivates it and replaces the
	/// content.
	/// </summary>
	public void Close(){
		root.SetActive (false);
	}

	/// <summary>
	/// Returns an empty string for SkillType.Null, so items without a passive add nothing to the
	/// property label.
	/// </summary>
	string GetEquipmentSkill(Equipment equipment){
		if (equipment.skillProprety.skillType == SkillType.Null)
			return string.Empty;
		// For any other skill type it starts a new italic line with the Passive header; a type
		// that is neither Poison nor Ice ends up with only this header.
		string temp = "\n" + "[i]";
        if (Localization.language == "English")
        {
            temp += "Passive：";
        }
        else
        {
            temp += "被动技能：";
        }
		// The per-skill text is appended after the header, so the header keeps the color of the
		// stat line while the skill text gets its own hex color tag.
		switch (equipment.skillProprety.skillType) {
		case SkillType.Poison:
            if (Localization.language == "English")
            {
                // Example: damage 5 produces "Passive：[FF00EDFF]Poison enemy, losing 5 health
                // every 2 sec. Last 10 sec"; the 2 sec and 10 sec figures are fixed text, only the
                // damage comes from the item.
                temp = temp + "[FF00EDFF]Poison enemy, losing " + equipment.skillProprety.damage + " health every 2 sec. Last 10 sec";
            }
            else
            {
                temp = temp + "[FF00EDFF]武器使敌人每2秒损失" + equipment.skillProprety.damage + "点生命值，持续10秒";
            }
			break;
		case SkillType.Ice:
            if (Localization.language == "English")
            {
                // Example: slowDonwPercent 40 reads "Reduce the enemy's move speed by 40 %, last 3
                // seconds"; the 3 seconds and the 5% floor are fixed text.
                temp = temp + "[FFB900FF]Reduce the enemy's move speed by " + equipment.skillProprety.slowDonwPercent + " %, last 3 seconds, the minimum speed is 5%";
            }
            else
            {
                temp = temp + "[FFB900FF]武器使敌人降低" + equipment.skillProprety.slowDonwPercent + "%移动速度，最低降到5%，持续3秒";
            }
			break;
		}
		return temp;
	}

	/// <summary>
	/// Appends one entry per nonzero stat, each followed by two spaces, so the entries run together
	/// on one line separated by gaps. Entries always come in the fixed order of these checks: HP,
	/// attack, reload, accuracy, crit, crit damage, defense, move speed, view, hit rate. An item
	/// with every stat at zero returns only the opening italic and white tags.
	/// </summary>
	string GetEquipmentBaseProperty(Equipment equipment){
		string temp = "[i][ffffff]";
		// Example: base_hp 50 adds "HP +50  " in English or "生命值+50  " otherwise; a base_hp of 0
		// adds nothing at all.
		if (equipment.base_hp != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "HP +" + equipment.base_hp;
                temp += "  ";
            }
            else
            {
                temp = temp + "生命值+" + equipment.base_hp;
                temp += "  ";
            }
		}
		if (equipment.base_weaponAtkPercent != 0) {
            if (Localization.language == "English")
            {
                // The vehicle figure is derived, not stored: it is double the stored percent, so a
                // value of 15 reads "to man by 15%, to vehicles by 30%".
                temp = temp + "Increase Weapons' damage to man by " + equipment.base_weaponAtkPercent + "%, to vehicles by " + equipment.base_weaponAtkPercent * 2 + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "武器对人伤害+" + equipment.base_weaponAtkPercent + "%，对载具伤害+" + equipment.base_weaponAtkPercent * 2 + "%";
                temp += "  ";
            }
		}
		// Reload, accuracy, crit and the later percentage stats all follow the same shape: the
		// stored number followed by a literal percent sign.
		if (equipment.base_weaponReloadSpeedPercent != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "Weapon loading speed +" + equipment.base_weaponReloadSpeedPercent + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "武器装填速度+" + equipment.base_weaponReloadSpeedPercent + "%";
                temp += "  ";
            }
		}
		if (equipment.base_weaponAccuracyPercent != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "Weapon precision +" + equipment.base_weaponAccuracyPercent + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "武器精准度+" + equipment.base_weaponAccuracyPercent + "%";
                temp += "  ";
            }
		}
		if (equipment.base_crit != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "Crit +" + equipment.base_crit + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "暴击率+" + equipment.base_crit + "%";
                temp += "  ";
            }
		}
		if (equipment.base_critDamage != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "Crit damage +" + equipment.base_critDamage + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "暴击伤害+" + equipment.base_critDamage + "%";
                temp += "  ";
            }
		}
		if (equipment.base_defensePercent != 0) {
            if (Localization.language == "English"){
                // The minus is part of the fixed text, so a stored 20 reads "Reduce getting damage
                // by -20%"; the number itself is printed as stored.
                temp = temp + "Reduce getting damage by -" + equipment.base_defensePercent + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "受到伤害减少-" + equipment.base_defensePercent + "%";
                temp += "  ";
            }
		}
		if (equipment.base_moveSpeedPercent != 0) {
            if (Localization.language == "English")
            {
                // The "(Not superimposed)" note is appended every time this stat is present,
                // regardless of its value.
                temp = temp + "Movement speed +" + equipment.base_moveSpeedPercent + "%(Not superimposed)";
                temp += "  ";
            }
            else
            {
                temp = temp + "移动速度+" + equipment.base_moveSpeedPercent + "%(不可叠加)";
                temp += "  ";
            }
		}
		if (equipment.base_viewPercent != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "visual field +" + equipment.base_viewPercent + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "可视距离+" + equipment.base_viewPercent + "%";
                temp += "  ";
            }
		}
		if (equipment.base_hitRatePercent != 0) {
            if (Localization.language == "English")
            {
                temp = temp + "Hit rate +" + equipment.base_hitRatePercent + "%";
                temp += "  ";
            }
            else
            {
                temp = temp + "命中率+" + equipment.base_hitRatePercent + "%";
                temp += "  ";
            }
		}
		// The returned string ends with two trailing spaces whenever at least one stat was added.
		return temp;
	}

	/// <summary>
	/// Builds the bold title for the name label. Consumable and weapon cases close the bold early
	/// with [/b] and add an italic description after a newline; gear, attachment and bullet cases
	/// add only the name. An enum value with no case returns just "[b][/b]".
	/// </summary>
	string GetGameItemName(GameItemName gameItemName){
		string temp = "[b]";
		switch (gameItemName) {
		case GameItemName.EnergyDrink:
            if (Localization.language == "English")
            {
                // Consumable descriptions are fixed text; none of these numbers are read from the
                // Equipment record.
                temp += "Energy drink[/b]" + "[i]\n" + "Restores your health 3% per second, increasing movement speed 30% last 10 sec";
            }
            else
            {
                temp += "能量饮料[/b]" + "[i]\n" + "每秒恢复3%生命值，移动速度提高30%，持续10秒";
            }
			break;
		case GameItemName.Bandage:
            if (Localization.language == "English")
            {
                temp += "Bandage[/b]" + "[i]\n" + "Recover 35% health in 4 seconds";
            }
            else
            {
                temp += "绷带[/b]" + "[i]\n" + "恢复35%生命值，需要包扎4秒";
            }
			break;
		case GameItemName.Medkit:
            if (Localization.language == "English")
            {
                temp += "Medkit[/b]" + "[i]\n" + "Recover 75% health in 7 seconds";
            }
            else
            {
                temp += "医药包[/b]" + "[i]\n" + "恢复75%生命值，需要治疗7秒";
            }
			break;
		case GameItemName.Shotgun:
            if (Localization.language == "English")
            {
                // Weapon entries list four fixed lines (attack, magazine size, reload time, hit
                // rate) joined with newlines; the figures are literal text, not values read from
                // the Equipment.
                temp += "Shotgun[/b]" + "[i]\n" + "ATK: 12\n" +
                "Magazine size: 2\n" +
                "Reload: 2 sec\n" +
                "Hit rate: 50%";
            }
            else
            {
                temp += "霰弹枪[/b]" + "[i]\n" + "武器攻击力：12\n" +
                "弹夹容量2发\n" +
                "装填4秒\n" +
                "命中率50%";
            }
			break;
		case GameItemName.AK47:
            if (Localization.language == "English")
            {
                temp += "AK47[/b]" + "[i]\n" + "ATK: 14\n" +
                "Magazine size: 12\n" +
                "Reload: 5 sec\n" +
                "Hit rate: 75%";
            }
            else
            {
                temp += "AK47[/b]" + "[i]\n" + "武器攻击力：14\n" +
                "弹夹容量12发\n" +
                "装填5秒\n" +
                "命中率75%";
            }
			break;
		case GameItemName.GatlingGun:
            if (Localization.language == "English")
            {
                temp += "MachineGun[/b]" + "[i]\n" + "ATK: 10\n" +
                "Magazine size: 15\n" +
                "Reload: 10 sec\n" +
                "Hit rate: 35%";
            }
            else
            {
                temp += "加特林[/b]" + "[i]\n" + "武器攻击力：10\n" +
                "弹夹容量15发\n" +
                "装填10秒\n" +
                "命中率35%";
            }
			break;
		case GameItemName.RPG:
            if (Localization.language == "English")
            {
                temp += "RPG[/b]" + "[i]\n" + "ATK: 47\n" +
                "Magazine size: 1\n" +
                "Reload: 5 sec\n" +
                "Hit rate: 60%";
            }
            else
            {
                temp += "火箭发射器[/b]" + "[i]\n" + "武器攻击力：47\n" +
                "弹夹容量1发\n" +
                "装填5秒\n" +
                "命中率60%";
            }
			break;
		case GameItemName.SniperRifle:
            if (Localization.language == "English")
            {
                temp += "SniperRifle[/b]" + "[i]\n" + "ATK: 47\n" +
                "Magazine size: 1\n" +
                "Reload: 3 sec\n" +
                "Hit rate: 80%";
            }
            else {
                temp += "狙击步枪[/b]" + "[i]\n" + "武器攻击力：47\n" +
                "弹夹容量1发\n" +
                "装填3秒\n" +
                "命中率80%";
            }
			break;
		case GameItemName.SniperRifle2:
            if (Localization.language == "English")
            {
                // The English title is the same as SniperRifle's, so in English only the stat
                // lines tell the two apart; the Chinese title differs.
                temp += "SniperRifle[/b]" + "[i]\n" + "ATK: 30\n" +
                "Magazine size: 10\n" +
                "Reload: 3 sec\n" +
                "Hit rate: 80%";
            }
            else
            {
                temp += "连发狙击步枪[/b]" + "[i]\n" + "武器攻击力：30\n" +
                "弹夹容量10发\n" +
                "装填3秒\n" +
                "命中率80%";
            }
			break;
		case GameItemName.Revolver:
            if (Localization.language == "English")
            {
                // Revolver and SawnOffShotgun add a fifth line noting that they replace the
                // pistol.
                temp += "Revolver[/b]" + "[i]\n" + "ATK: 23\n" +
                "Magazine size: 6\n" +
                "Reload: 6 sec\n" +
                "Hit rate: 60%\n" +
                "Replace pistol";
            }
            else
            {
                temp += "左轮手枪[/b]" + "[i]\n" + "武器攻击力：23\n" +
                "弹夹容量6发\n" +
                "装填6秒\n" +
                "命中率60%\n" +
                "替换默认手枪";
            }
			break;
		case GameItemName.SawnOffShotgun:
            if (Localization.language == "English")
            {
                temp += "Sawn Off Shotgun[/b]" + "[i]\n" + "ATK: 8\n" +
                "Magazine size: 2\n" +
                "Reload: 4 sec\n" +
                "Hit rate: 50%\n" +
                "Replace pistol";
            }
            else
            {
                temp += "短管散弹手枪[/b]" + "[i]\n" + "武器攻击力：8\n" +
                "弹夹容量2发\n" +
                "装填4秒\n" +
                "命中率50%\n" +
                "替换默认手枪";
            }
			break;
		case GameItemName.Lv1_Cap:
            if (Localization.language == "English")
            {
                // From this case on, only the item name is added; the closing tag after the switch
                // is what ends the bold for these cases.
                temp += "Lv1 Helmet";
            }
            else {
                temp += "Lv1 帽子";
            }
			break;
		case GameItemName.Lv2_Cap:
            if (Localization.language == "English")
            {
                temp += "Lv2 Helmet";
            }
            else
            {
                temp += "Lv2 帽子";
            }
			break;
		case GameItemName.Lv3_Cap:
            if (Localization.language == "English")
            {
                temp += "Lv3 Helmet";
            }
            else
            {
                temp += "Lv3 帽子";
            }
			break;
		case GameItemName.Lv1_Clothing:
            if (Localization.language == "English")
            {
                temp += "Lv1 Armor";
            }
            else
            {
                temp += "Lv1 防弹衣";
            }
			break;
		case GameItemName.Lv2_Clothing:
            if (Localization.language == "English")
            {
                temp += "Lv2 Armor";
            }
            else
            {
                temp += "Lv2 防弹衣";
            }
			break;
		case GameItemName.Lv3_Clothing:
            if (Localization.language == "English")
            {
                temp += "Lv3 Armor";
            }
            else
            {
                temp += "Lv3 防弹衣";
            }
			break;
		case GameItemName.Lv1_Shoes:
            if (Localization.language == "English")
            {
                temp += "Lv1 Shoes";
            }
            else
            {
                temp += "Lv1 鞋子";
            }
			break;
		case GameItemName.Lv2_Shoes:
            if (Localization.language == "English")
            {
                temp += "Lv2 Shoes";
            }
            else
            {
                temp += "Lv2 鞋子";
            }
			break;
		case GameItemName.Lv3_Shoes:
            if (Localization.language == "English")
            {
                temp += "Lv3 Shoes";
            }
            else
            {
                temp += "Lv3 鞋子";
            }
			break;
		// Bullet and attachment cases follow the same name-only pattern as the gear cases above
		// them.
		case GameItemName.ArmourPiercingBullets:
            if (Localization.language == "English")
            {
                temp += "Armour-Piercing Bullets";
            }
            else
            {
                temp += "穿甲子弹";
            }
			break;
		case GameItemName.ElectricShockBullets:
            if (Localization.language == "English")
            {
                temp += "Electric Shock Bullets";
            }
            else
            {
                temp += "电击子弹";
            }
			break;
		case GameItemName.GunGrip:
            if (Localization.language == "English")
            {
                temp += "Gun Grip";
            }
            else
            {
                temp += "垂直前握把";
            }
			break;
		case GameItemName.GunSight:
            if (Localization.language == "English")
            {
                temp += "Gun Sight";
            }
            else
            {
                temp += "瞄准镜";
            }
			break;
		case GameItemName.GunStock:
            if (Localization.language == "English")
            {
                temp += "Gun Stock" ;
            }
            else
            {
                temp += "战术枪托";
            }
			break;
		case GameItemName.MercuryBullets:
            if (Localization.language == "English")
            {
                temp += "Mercury Bullets";
            }
            else
            {
                temp += "水银子弹";
            }
			break;
		case GameItemName.TacticalGloves:
            if (Localization.language == "English")
            {
                temp += "Tactical Gloves";
            }
            else
            {
                temp += "战术手套";
            }
			break;
		case GameItemName.Telescope:
            if (Localization.language == "English")
            {
                temp += "Telescope";
            }
            else
            {
                temp += "望远镜";
            }
			break;
		}
		// Always appended, so it closes the bold opened at the start for the name-only cases and
		// for the no-match case.
		temp += "[/b]";
		return temp;
	}

}
