/*
 * On start, sets this renderer's own material instance to render queue 3001, drawn after queue
 * 3000.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3001 : MonoBehaviour {
	void Start () {
		GetComponent<Renderer>().material.renderQueue = 3001;
	}
}
