/*
 * When a collider tagged Car or Human enters the trigger, the matching component on its attached
 * rigidbody is told it drowned.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		switch (other.tag) {
		case "Car":
			// This expects the collider to have an attached rigidbody that carries the component.
			Car car = other.attachedRigidbody.GetComponent <Car> ();
			car.Drowned ();
			break;
		case "Human":
			Human human = other.attachedRigidbody.GetComponent <Human> ();
			human.Drowned ();
			break; 
		}
	}
}
