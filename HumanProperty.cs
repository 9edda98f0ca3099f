/*
 * Holds a character's combat and movement stats in anti-cheat obscured types, plus a list of
 * equipment skill effects. Equipment adds and removes its bonuses through AddProperty and
 * RemoveProperty. Its skills go through AddSkill and RemoveSkill, which sum values of the same
 * skill type into one entry. For the locally owned character, the obscured-value cheat detector
 * starts a second after Awake and reports a detection to the game manager once.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;

public class HumanProperty : MonoBehaviour
{
	Human human;
	/// <summary>
	/// Latches after the first detection so the report goes out only once.
	/// </summary>
	bool isCheating;

	// 스테이터스
	public ObscuredInt maxHp = 100;
	public ObscuredInt nowHp = 100;

	public ObscuredInt fellDownMaxHp = 60;
	public ObscuredInt fellDownNowHp = 60;

	public ObscuredInt weaponAtkPercent = 100;
	public ObscuredInt weaponReloadSpeedPercent = 100;
	public ObscuredInt weaponAccuracyPercent = 0;
	public ObscuredInt critPercent = 5;
	public ObscuredInt critDamagePercent = 120;
	public ObscuredInt defensePercent = 0;

	public ObscuredInt moveSpeedPercent = 100;
	public ObscuredInt moveSpeedPercent_Extra = 0;	// 기타 이유로 증가되는 이속(ex. 공기 저항 등)
	public ObscuredFloat viewPercent = 100;
	public ObscuredInt hitRatePercent = 0;

	// 스킬들
	public List<SkillProprety> skillPropreties = new List<SkillProprety>(); 

	void Awake() {
		human = GetComponent<Human> ();

		if (human.isMine) {
			Invoke ("StartDetection", 1f);
		}
	}

	void StartDetection() {
		ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
	}

	void OnCheaterDetected() {
		if (human.isMine && !isCheating) {
			isCheating = true;
			human.gameManager.Cheat (14);
		}
	}

	public void UnityUpdate() {
		// 스킬들 중 패시브 스킬 발동 체크
		for (int i = 0; i < skillPropreties.Count; i++) {
			if (!skillPropreties [i].isActiveSkill) {	// 패시브 스킬이면
				CheckPassiveSkill (i);
			}
		}
	}

	public void AddProperty(int _maxHp, int _weaponAtkPercent, int _weaponReloadSpeedPercent, int _weaponAccuracyPercent, int _critPercent, int _critDamagePercent, int _defensePercent, int _moveSpeedPercent, float _viewPercent, int _hitRatePercent) {
		// Health scales by a ratio so current HP keeps its share: maxHp 100, nowHp 50 and +20 give
		// 1.2, so 120 and 60.
		float changePercent = ((int)maxHp + _maxHp) / (float)(int)maxHp;
		maxHp = Mathf.RoundToInt((int)maxHp * changePercent);
		nowHp = Mathf.RoundToInt((int)nowHp * changePercent);

		weaponAtkPercent = (int)weaponAtkPercent + _weaponAtkPercent;
		weaponReloadSpeedPercent = (int)weaponReloadSpeedPercent + _weaponReloadSpeedPercent;
		weaponAccuracyPercent = (int)weaponAccuracyPercent + _weaponAccuracyPercent;
		critPercent = (int)critPercent + _critPercent;
		critDamagePercent = (int)critDamagePercent + _critDamagePercent;
		defensePercent = (int)defensePercent + _defensePercent;

		// Move speed is rebuilt from 100 plus the given value plus the extra bonus, so the
		// argument acts as a total rather than a step.
		moveSpeedPercent = 100 + _moveSpeedPercent + (int)moveSpeedPercent_Extra;
		viewPercent = (float)viewPercent + _viewPercent;
		hitRatePercent = (int)hitRatePercent + _hitRatePercent;
	}

	public void RemoveProperty(int _maxHp, int _weaponAtkPercent, int _weaponReloadSpeedPercent, int _weaponAccuracyPercent, int _critPercent, int _critDamagePercent, int _defensePercent, int _moveSpeedPercent, float _viewPercent, int _hitRatePercent) {
		// Undoes the scaling: maxHp 120, nowHp 60 and 20 give 100/120, so 100 and 50.
		float changePercent = ((int)maxHp - _maxHp) / (float)(int)maxHp;
		maxHp = Mathf.RoundToInt((int)maxHp * changePercent);
		nowHp = Mathf.RoundToInt((int)nowHp * changePercent);

		weaponAtkPercent = (int)weaponAtkPercent - _weaponAtkPercent;
		weaponReloadSpeedPercent = (int)weaponReloadSpeedPercent - _weaponReloadSpeedPercent;
		weaponAccuracyPercent = (int)weaponAccuracyPercent - _weaponAccuracyPercent;
		critPercent = (int)critPercent - _critPercent;
		critDamagePercent = (int)critDamagePercent - _critDamagePercent;
		defensePercent = (int)defensePercent - _defensePercent;

		// Uses the same rebuild as AddProperty, with the given value added rather than subtracted.
		moveSpeedPercent = 100 + _moveSpeedPercent + (int)moveSpeedPercent_Extra;
		viewPercent = (float)viewPercent - _viewPercent;
		hitRatePercent = (int)hitRatePercent - _hitRatePercent;
	}

	public void AddMoveSpeedExtra(int _moveSpeedPercent_Extra) {
		// The stored extra is replaced, not summed, while moveSpeedPercent still gains the new
		// value: 100 plus 20 gives 120, with extra 20.
		moveSpeedPercent_Extra = _moveSpeedPercent_Extra;
		moveSpeedPercent = (int)moveSpeedPercent + (int)moveSpeedPercent_Extra;
	}

	public void RemoveMoveSpeedExtra(int _moveSpeedPercent_Extra) {
		// Subtracts the passed amount rather than the stored extra, so callers must pass the value
		// they added: 120 minus 20 returns to 100.
		moveSpeedPercent_Extra = 0;
		moveSpeedPercent = (int)moveSpeedPercent - _moveSpeedPercent_Extra;
	}

	// 장비의 스킬 효과에 따라 스킬 프로퍼티를 새로 세팅한다.
	public void AddSkill(SkillProprety _skillProprety) {
		if (_skillProprety.skillType == SkillType.None) {
			return;
		}

		for (int i = 0; i < skillPropreties.Count; i++) {
			if (skillPropreties [i].skillType == _skillProprety.skillType) {
				SuperpositionSkillProperty (i, _skillProprety, true);
				return;
			}
		}

		// A new entry carries only the type, and the incoming values are then summed onto it.
		skillPropreties.Add (new SkillProprety { skillType = _skillProprety.skillType });
		SuperpositionSkillProperty (skillPropreties.Count - 1, _skillProprety, true);
	}

	// 장비의 스킬 효과를 제거한다.
	public void RemoveSkill(SkillProprety _skillProprety) {
		for(int i = 0; i < skillPropreties.Count; i++) {
			if (_skillProprety.skillType != SkillType.None && skillPropreties[i].skillType == _skillProprety.skillType) {
				SuperpositionSkillProperty (i, _skillProprety, false);
				return;
			}
		}
	}

	// 스킬들을 중첩한다.
	void SuperpositionSkillProperty(int skillPropretyIndex, SkillProprety _skillProprety, bool isAdd) {
		// The sign turns the same code into add or remove, and an entry is dropped when its summed
		// value hits exactly zero: Poison 3 plus 5 is 8, minus 5 is 3, and minus 3 removes it.
		int value = isAdd ? 1 : -1;

		switch (_skillProprety.skillType) {
		case SkillType.Poison:
			skillPropreties [skillPropretyIndex].damage += _skillProprety.damage * value;
			if (skillPropreties [skillPropretyIndex].damage == 0) {
				skillPropreties.RemoveAt (skillPropretyIndex);
			}
			break;
		case SkillType.Ice:
			skillPropreties [skillPropretyIndex].slowDonwPercent += _skillProprety.slowDonwPercent * value;
			if (skillPropreties [skillPropretyIndex].slowDonwPercent == 0) {
				skillPropreties.RemoveAt (skillPropretyIndex);
			}
			break;
		}
	}

	// 패시브 스킬 발동 알고리즘
	void CheckPassiveSkill(int skillIndex) {
	}

	/// <summary>
	/// Returns the summed value of the first entry of that type, or 0 when none exists or the type
	/// is neither Poison nor Ice.
	/// </summary>
	public int GetSkillTypeValue(SkillType _skillType) {
		for (int i = 0; i < skillPropreties.Count; i++) {
			if (_skillType == skillPropreties [i].skillType) {
				switch (_skillType) {
				case SkillType.Poison:
					return skillPropreties [i].damage;
				case SkillType.Ice:
					return skillPropreties [i].slowDonwPercent;
				}
			}
		}

		return 0;
	}
}
