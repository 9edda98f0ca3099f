/*
 * Runs one pooled fire patch that burns the Human and Car bodies inside its trigger. Active starts
 * a fixed timeline: emission stops at 8 s, the object returns to GamePool at 10 s, and every 0.25
 * s CheckList calls Burn(10, ...) on each tracked body. Trigger events maintain the two lists, and
 * CheckVisible pauses the particles while off screen, rechecking less often as the camera gets
 * farther away.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fire : MonoBehaviour {


	public ParticleSystem particleSystem;

	string attacker_ID;
	int attackEffect;
	List<Human> humans = new List<Human> ();
	List<Car> cars = new List<Car> ();
	Transform gameCamera;
	bool isStop;

	void Awake(){
		gameCamera = GameObject.FindWithTag ("GameCamera").GetComponent<GameCamera> ().transform;
	}

	public void Active(string _attacker_ID , int _attackEffect){
		attacker_ID = _attacker_ID;
		attackEffect = _attackEffect;
		particleSystem.Play ();
		isStop = false;
		// Burning continues after Stop at 8 s until Recycle at 10 s; isStop keeps CheckVisible
		// from restarting the flames in that gap.
		Invoke ("Stop",8f);
		Invoke ("Recycle",10f);
		InvokeRepeating ("CheckList",0.25f,0.25f);
		// A random first delay staggers the visibility checks of fires activated on the same
		// frame.
		Invoke ("CheckVisible",Random.Range(0f,0.21f));
	}

	void Stop(){
		isStop = true;
		if(particleSystem.isPlaying)
			particleSystem.Stop ();
	}

	void Recycle(){
		humans.Clear ();
		cars.Clear ();
		CancelInvoke("CheckList");
		CancelInvoke("CheckVisible");
		GamePool.firePool.Recycle (gameObject);
	}

	void CheckVisible(){
		if (GameCommonlyMethod.CheckVisible (transform)) {
			if(!isStop && !particleSystem.isPlaying)
				particleSystem.Play ();
		}
		else{
			if (particleSystem.isPlaying) {
				particleSystem.Stop ();
			}
		}
		// The next check waits floor(distance/100)+0.1 s: at 250 units that is 2.1 s, and under
		// 100 units it is 0.1 s.
		Invoke ("CheckVisible", Mathf.FloorToInt((gameCamera.position - transform.position).magnitude / 100)+0.1f);
	}

	void CheckList(){
		for (int i = humans.Count - 1; i >= 0; i--) {
			// Dead humans and humans sitting in a car are dropped from the list, so they stop
			// burning until they enter the trigger again.
			if (!humans [i].dead && humans [i] != null && humans[i].nowCar == null){
				humans [i].Burn (10, attacker_ID , attackEffect);
			}
			else
				humans.RemoveAt (i);
		}
		for (int i = cars.Count - 1; i >= 0; i--) {
			if (cars [i] != null) {
				cars [i].Burn (10, attacker_ID);
			} else
				cars.RemoveAt (i);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		switch (other.tag) {
		case "CarBody":
			Car car = other.attachedRigidbody.GetComponent<Car> ();
			// Each car is listed at most once, so it takes at most one Burn per tick.
			for (int i = 0; i < cars.Count; i++) {
				if (cars [i] == car)
					return;
			}
			cars.Add (car);
			break;
		case "HumanBody":
			Human human = other.attachedRigidbody.GetComponent<Human> ();
			for (int i = 0; i < humans.Count; i++) {
				if (humans [i] == human)
					return;
			}
			humans.Add (human);
			break;
		}
	}

	void OnTriggerExit (Collider other)
	{
		switch (other.tag) {
		case "CarBody":
			Car car = other.attachedRigidbody.GetComponent<Car> ();
			for (int i = 0; i < cars.Count; i++) {
				if (cars [i] == car)
					cars.RemoveAt (i);
			}
			break;
		case "HumanBody":
			Human human = other.attachedRigidbody.GetComponent<Human> ();
			for (int i = 0; i < humans.Count; i++) {
				if (humans [i] == human)
					humans.RemoveAt (i);
			}
			break;
		}
	}

}
