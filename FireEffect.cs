/*
 * Starts or stops every particle system in the serialized array together as a single effect.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour {


	public ParticleSystem[] particleSystems;

	public void Play(){
		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems [i].Play ();
		}
	}

	public void Stop(){
		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems [i].Stop ();
		}
	}

}
