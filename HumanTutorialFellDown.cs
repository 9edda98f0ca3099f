/*
 * Puts the tutorial human down at 40 down-HP and hits it once, then cancels any pending
 * FellDownContinuousInjury invoke on it.
 */
using UnityEngine;

public class HumanTutorialFellDown : MonoBehaviour {
	private Human human;
	public void Initialized (Human _human) {
		human = _human;
		human.isFellDown = true;
		human.humanProperty.fellDownNowHp = 40;
		human.FellDown ();

		human.BeHit (1, "-1", DeathCauses.Poison, false, 0, 0, 0, Vector3.zero);

		human.CancelInvoke ("FellDownContinuousInjury");
	}
}
