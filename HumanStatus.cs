/*
 * Runs damage-over-time and slow effects on a character. Poison, Ice and Burn record each effect's
 * strength and its network start time. UnityUpdate, called from outside, then applies ticks
 * through Human using PhotonNetwork.time. Ticks run on the owner's copy, or on the master client
 * when the character does not judge its own damage, and both branches run the same logic.
 */
using UnityEngine;

public class HumanStatus : MonoBehaviour {
	Human human;

	// 중독
	string attackerID;
	int attackEffect = 0;
	bool isPoison = false;
	int poisonDamage = 0;
	float startPoisonTime = 0;
	float lastPoisonTime = 0;

	// 느려짐
	bool isSlowDown = false;
	public int slowDownPercent = 0;
	float startSlowDownTime = 0;
	float lastSlowDownTime = 0;

	// 화상
	bool isBurn = false;
	int burnDamage = 0;
	float startBurnTime = 0;
	float lastBurnTime = 0;
	int burnCount = 0;

	void Awake() {
		human = GetComponent<Human> ();
	}

	public void Poison(int _poisonDamage, string _attackerID, int _attackEffect) {
		if (!isPoison) {
			isPoison = true;
			poisonDamage = _poisonDamage;

			// The first tick comes 2 seconds after the first poisoning, since the last tick time
			// starts equal to the start time.
			startPoisonTime = (float)PhotonNetwork.time;
			lastPoisonTime = startPoisonTime;
		} else {
			if (_poisonDamage > poisonDamage) {
				poisonDamage = _poisonDamage;
			}

			// Re-poisoning keeps the stronger damage and restarts the 10 second span without
			// resetting the tick clock.
			startPoisonTime = (float)PhotonNetwork.time;
		}

		attackEffect = _attackEffect;
		attackerID = _attackerID;
	}

	public void Ice(int _slowDownPercent) {
		isSlowDown = true;

		// Only a stronger slow replaces the current one; each hit restarts the 3 second span.
		if (_slowDownPercent > slowDownPercent) {
			slowDownPercent = _slowDownPercent;
		}

		startSlowDownTime = (float)PhotonNetwork.time;
		lastSlowDownTime = startSlowDownTime;
	}

	public void Burn(int _burnDamage, string _attackerID, int _attackEffect) {
		if (!isBurn) {
			isBurn = true;

			startBurnTime = (float)PhotonNetwork.time;
			// A far-past last tick makes the first burn tick fire on the next update.
			lastBurnTime = -99;
		} else {
			startBurnTime = (float)PhotonNetwork.time;
		}

		// Every new burn restarts the falloff at full damage and takes the latest damage, not the
		// stronger one.
		burnCount = 0;
		burnDamage = _burnDamage;

		attackEffect = _attackEffect;
		attackerID = _attackerID;
	}

	public void UnityUpdate() {
		if (human.isMine) {
			if (isPoison && (PhotonNetwork.time - lastPoisonTime >= 2)) {
				lastPoisonTime = (float)PhotonNetwork.time;
				human.Poison (poisonDamage, attackerID, attackEffect);

				// Checked after the tick, so the tick at or past 10 seconds still lands: with no
				// refresh, ticks fall near 2, 4, 6, 8 and 10 seconds.
				if (PhotonNetwork.time - startPoisonTime >= 10) {
					isPoison = false;
					poisonDamage = 0;
				}
			}

			if (isBurn && (PhotonNetwork.time - lastBurnTime >= 1)) {
				lastBurnTime = (float)PhotonNetwork.time;
				// Burn falls off by 20 percent per tick, rounded up, so 7 gives 7, 6, 5, 3, 2;
				// counts past 4 deal nothing.
				switch (burnCount) {
				case 0:
					human.BeBurn (burnDamage, attackerID, attackEffect);
					break;
				case 1:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.8f), attackerID, attackEffect);
					break;
				case 2:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.6f), attackerID, attackEffect);
					break;
				case 3:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.4f), attackerID, attackEffect);
					break;
				case 4:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.2f), attackerID, attackEffect);
					break;
				}
				burnCount++;

				if (PhotonNetwork.time - startBurnTime >= 4) {
					isBurn = false;
					burnDamage = 0;
				}
			}

			if (isSlowDown && (PhotonNetwork.time - lastSlowDownTime >= 1)) {
				lastSlowDownTime = (float)PhotonNetwork.time;

				// The slow ends on the first once-a-second check at least 3 seconds after the
				// latest Ice hit, and the percent resets to 0.
				if (PhotonNetwork.time - startSlowDownTime >= 3) {
					isSlowDown = false;
					slowDownPercent = 0;
				}
			}
		} else if (!human.selfJudgmentDamage && PhotonNetwork.isMasterClient) {
			if (isPoison && (PhotonNetwork.time - lastPoisonTime >= 2)) {
				lastPoisonTime = (float)PhotonNetwork.time;
				human.Poison (poisonDamage, attackerID, attackEffect);

				if (PhotonNetwork.time - startPoisonTime >= 10) {
					isPoison = false;
					poisonDamage = 0;
				}
			}

			if (isBurn && (PhotonNetwork.time - lastBurnTime >= 1)) {
				lastBurnTime = (float)PhotonNetwork.time;
				switch (burnCount) {
				case 0:
					human.BeBurn (burnDamage, attackerID, attackEffect);
					break;
				case 1:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.8f), attackerID, attackEffect);
					break;
				case 2:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.6f), attackerID, attackEffect);
					break;
				case 3:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.4f), attackerID, attackEffect);
					break;
				case 4:
					human.BeBurn (Mathf.CeilToInt (burnDamage * 0.2f), attackerID, attackEffect);
					break;
				}
				burnCount++;

				if (PhotonNetwork.time - startBurnTime >= 4) {
					isBurn = false;
					burnDamage = 0;
				}
			}

			if (isSlowDown && (PhotonNetwork.time - lastSlowDownTime >= 1)) {
				lastSlowDownTime = (float)PhotonNetwork.time;

				if (PhotonNetwork.time - startSlowDownTime >= 3) {
					isSlowDown = false;
					slowDownPercent = 0;
				}
			}
		}
	}
}
