/*
 * Keeps a crown model and a marker on each team's target Human every frame. For each side the
 * marker follows the target whenever one is set, while the crown follows it only when isShowBody
 * is true and spins about the vertical axis. With no target, both are hidden.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class CrownSystem : MonoBehaviour
{
	[SerializeField]
	private Transform crown_Blue, crown_Sign_Blue;
	private Human human_Blue;

	[SerializeField]
	private Transform crown_Red, crown_Sign_Red;
	private Human human_Red;

	public void SetTarget_Blue(Human _human)
	{
		human_Blue = _human;
	}

	public void SetTarget_Red(Human _human)
	{
		human_Red = _human;
	}

	private void Update()
	{
		// Unity's null check, so a destroyed Human counts as no target.
		if(human_Blue)
		{
			crown_Sign_Blue.position = human_Blue.transform.position;
			if(human_Blue.isShowBody)
			{
				// SetActive is called only when the state has to change.
				if(!crown_Blue.gameObject.activeSelf) crown_Blue.gameObject.SetActive(true);
				crown_Blue.position = human_Blue.transform.position;
				// 100 degrees per second, about 1.7 degrees per frame at 60 fps.
				crown_Blue.Rotate(Vector3.up * Time.deltaTime * 100f);
			}
			else
			{
				if(crown_Blue.gameObject.activeSelf) crown_Blue.gameObject.SetActive(false);
			}
			if(!crown_Sign_Blue.gameObject.activeSelf) crown_Sign_Blue.gameObject.SetActive(true);
		}
		else
		{
			if(crown_Sign_Blue.gameObject.activeSelf) crown_Sign_Blue.gameObject.SetActive(false);
			if(crown_Blue.gameObject.activeSelf) crown_Blue.gameObject.SetActive(false);
		}

		if(human_Red)
		{
			crown_Sign_Red.position = human_Red.transform.position;
			if(human_Red.isShowBody)
			{
				if(!crown_Red.gameObject.activeSelf) crown_Red.gameObject.SetActive(true);
				crown_Red.position = human_Red.transform.position;
				crown_Red.Rotate(Vector3.up * Time.deltaTime * 100f);
			}
			else
			{
				if(crown_Red.gameObject.activeSelf) crown_Red.gameObject.SetActive(false);
			}
			if(!crown_Sign_Red.gameObject.activeSelf) crown_Sign_Red.gameObject.SetActive(true);
		}
		else
		{
			if(crown_Sign_Red.gameObject.activeSelf) crown_Sign_Red.gameObject.SetActive(false);
			if(crown_Red.gameObject.activeSelf) crown_Red.gameObject.SetActive(false);
		}
	}
}
