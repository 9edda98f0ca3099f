/*
 * Scrolls the material's main texture offset every frame at speeds given per axis.
 */
using UnityEngine;

public class WaterSimulation : MonoBehaviour {

	// SPEED SETTINGS
	public float offsetX_Speed;
	public float offsetY_Speed;
	public float upDown_Speed;

	// OTHER
	public Material mat;
	private Vector2 nowOffset;

	void Update () {
		// Speeds are in texture units per second, so 0.1 moves the offset 0.1 each second at any
		// frame rate.
		nowOffset.x += offsetX_Speed * Time.deltaTime;
		nowOffset.y += offsetY_Speed * Time.deltaTime;

		mat.mainTextureOffset = nowOffset;
	}
}
