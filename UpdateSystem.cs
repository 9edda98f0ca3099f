/*
 * Calls the update methods of each registered Human from its own FixedUpdate, Update and
 * LateUpdate, while each Car gets only LateUpdate, after the humans. Null entries are removed as
 * they are met.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateSystem : MonoBehaviour {

	List <Human> humanList = new List <Human> ();
	List <Car> carList = new List <Car> ();

	public void LoginHuman (Human human) {
		// There is no duplicate check, so registering an object twice updates it twice per frame.
		humanList.Add (human);
	}

	public void LoginCar (Car car) {
		carList.Add (car);
	}

	void FixedUpdate () {
		HumanFixedUpdate ();
	}

	void Update () {
		HumanUpdate ();
	}

	void LateUpdate () {
		HumanLateUpdate ();
		CarLateUpdate ();
	}

	void HumanFixedUpdate () {
		// Walking backward means RemoveAt never shifts an entry that has not yet been visited.
		for (int i = humanList.Count - 1; i >= 0; i--) {
			if (humanList [i] == null) {
				humanList.RemoveAt (i);
				continue;
			}
			humanList [i].UnityFixedUpdate ();
		}
	}

	void HumanUpdate () {
		for (int i = humanList.Count - 1; i >= 0; i--) {
			if (humanList [i] == null) {
				humanList.RemoveAt (i);
				continue;
			}
			humanList [i].UnityUpdate ();
		}
	}

	void HumanLateUpdate () {
		for (int i = humanList.Count - 1; i >= 0; i--) {
			if (humanList [i] == null) {
				humanList.RemoveAt (i);
				continue;
			}
			humanList [i].UnityLateUpdate ();
		}
	}

	void CarLateUpdate () {
		for (int i = carList.Count - 1; i >= 0; i--) {
			if (carList [i] == null) {
				carList.RemoveAt (i);
				continue;
			}
			carList [i].UnityLateUpdate ();
		}
	}
}
