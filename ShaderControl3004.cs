/*
 * On start, sets this renderer's material to render queue 3004, drawn after 3003.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3004 : MonoBehaviour {
	void Start () {
		GetComponent<Renderer>().material.renderQueue = 3004;
	}
}
