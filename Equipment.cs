/*
 * Holds an equipment item's base stat values and its skill settings. SetEquipmentProperty
 * overwrites gameItemName and every base_ field from a flat list of ints, and rebuilds
 * skillProprety from the skill arguments.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System;

/// <summary>
/// Skill settings for equipment; lastTime and index are not set by
/// SetEquipmentProperty.
/// </summary>
[Serializable]
public class SkillProprety
{
	public bool isActiveSkill;
	public SkillType skillType;
	public int damage;
	public int slowDonwPercent;
	public float lastTime;
	public int index;
}

public class Equipment : MonoBehaviour
{
	public GameItemName gameItemName;

	public int base_hp;
	public int base_weaponAtkPercent;
	public int base_weaponReloadSpeedPercent;
	public int base_weaponAccuracyPercent;
	public int base_crit;
	public int base_critDamage;
	public int base_defensePercent;
	public int base_moveSpeedPercent;
	public int base_viewPercent;
	public int base_hitRatePercent;
	public SkillProprety skillProprety = new SkillProprety();

	public void Initialized()
	{

	}

	public void SetEquipmentProperty(int _gameItemName, int _base_hp, int _base_weaponAtkPercent, int _base_weaponReloadSpeedPercentPercent, int _base_weaponAccuracyPercent,
		int _base_crit, int _base_critDamage, int _base_defensePercent,
		int _base_moveSpeedPercent, int _base_viewPercent, int _base_hitRatePercent, int _skillType,
		bool _isActiveSkill, int _damage, int _slowDonwPercent)
	{
		// Integer-to-enum casts are not range-checked in C#, so an unknown number is stored as is.
		gameItemName = (GameItemName)_gameItemName;
		// Arguments map one-to-one to fields in declaration order, so callers must pass them in
		// that order.
		base_hp = _base_hp;
		base_weaponAtkPercent = _base_weaponAtkPercent;
		base_weaponReloadSpeedPercent = _base_weaponReloadSpeedPercentPercent;
		base_weaponAccuracyPercent = _base_weaponAccuracyPercent;
		base_crit = _base_crit;
		base_critDamage = _base_critDamage;
		base_defensePercent = _base_defensePercent;
		base_moveSpeedPercent = _base_moveSpeedPercent;
		base_viewPercent = _base_viewPercent;
		base_hitRatePercent = _base_hitRatePercent;

		// Replaces the skill object, so lastTime and index go back to defaults.
		skillProprety = new SkillProprety();
		skillProprety.isActiveSkill = _isActiveSkill;
		// skillType is cast from int in the same unchecked way.
		skillProprety.skillType = (SkillType)_skillType;
		skillProprety.damage = _damage;
		skillProprety.slowDonwPercent = _slowDonwPercent;
	}
}
