/*
 * On start, sets this renderer's material to render queue 3002, drawn after 3001.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3002 : MonoBehaviour {
	void Start () {
		GetComponent<Renderer>().material.renderQueue = 3002;
	}
}
