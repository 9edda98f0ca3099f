/*
 * Each second after Initialized, heals the human by 100 whenever its HP is at most 50.
 */
using UnityEngine;

public class HumanTutorialAutoHeal : MonoBehaviour {
	private Human human;

	public void Initialized (Human _human) {
		human = _human;

		InvokeRepeating ("AutoHeal", 1f, 1f);
	}

	void AutoHeal() {
		if (human.humanProperty.nowHp <= 50) {
			human.Heal (100);
		}
	}
}
