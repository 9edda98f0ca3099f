/*
 * On start, sets this renderer's material to render queue 3003, drawn after 3002.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3003 : MonoBehaviour {
	void Start () {
		GetComponent<Renderer>().material.renderQueue = 3003;
	}
}
