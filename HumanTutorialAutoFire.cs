/*
 * Tutorial helper that sets HP to 50 and hits the human once, then fires AI shots at random 0.21
 * to 0.51 second gaps while it is not down.
 */
using UnityEngine;

public class HumanTutorialAutoFire : MonoBehaviour {
	private Human human;
	private float time = 0;
	private float intervalTime = 0;

	public void Initialized (Human _human) {
		human = _human;
		human.humanProperty.nowHp = 50;
		human.BeHit (1, "-1", DeathCauses.Poison, false, 0, 0, 0, Vector3.zero);
	}

	void Update() {
		if (!human.isFellDown && Time.time - time >= intervalTime) {
			// 총기 발사 AI
			intervalTime = Random.Range (0.21f, 0.51f);
			time = Time.time;
			human.OpenFire_AI (0, true);
		}
	}
}
