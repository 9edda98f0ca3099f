/*
 * Keeps the same two endpoints on every line renderer of an aiming ray and toggles a light point
 * object. It also swaps the first renderer's gradient between red and yellow.
 */
using UnityEngine;

public class WeaponAimRay : MonoBehaviour
{
	public Material _material;
	private bool isRed;
	private bool isOrange;
	public LineRenderer[] lineRenderers;
	public GameObject rayLightPoint;
	public Gradient gradient_Yellow;
	public Gradient gradient_Red;

	public void SetStartPosition(Vector3 pos)
	{
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			lineRenderers[i].SetPosition(0, pos);
		}
	}

	public void SetEndPosition(Vector3 pos)
	{
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			lineRenderers[i].SetPosition(1, pos);
		}
	}

	public void ShowRayLightPoint(Vector3 normal)
	{
		if (!rayLightPoint.activeSelf)
		{
			rayLightPoint.SetActive(true);
		}
	}

	public void HideRayLightPoint()
	{
		if (rayLightPoint.activeSelf)
		{
			rayLightPoint.SetActive(false);
		}
	}

	public void SetColor_Red()
	{
		// The flags make repeated calls cheap: the gradient is assigned only when the color
		// actually changes.
		if (!isRed)
		{
			isRed = true;
			isOrange = false;
			lineRenderers[0].colorGradient = gradient_Red;
		}
	}

	public void SetColor_Orange()
	{
		if (!isOrange)
		{
			isOrange = true;
			isRed = false;
			lineRenderers[0].colorGradient = gradient_Yellow;
		}
	}
}
