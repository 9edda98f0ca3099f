/*
 * Shows an English or CN tutorial panel unless the player opted out, revealing the close button
 * after one second and hiding itself after ten.
 */
using UnityEngine;

public class Tutorial_BattlefieldMode : MonoBehaviour
{
	[SerializeField]
	private GameObject closeButton;

	[SerializeField]
	private GameObject tutorial_BattlefieldMode_CN;

	[SerializeField]
	private GameObject tutorial_BattlefieldMode_EN;

	private void Awake()
	{
		// A missing key reads as 0, so the panel shows until DontShowAgain stores 1.
		if (PlayerPrefs.GetInt("DontShowAgain", 0) == 0)
		{
			// Invoke finds methods by name, so renaming them breaks these timers.
			Invoke("ActiveCloseButton", 1f);
			Invoke("Close", 10f);
			if (Localization.language == "English")
			{
				tutorial_BattlefieldMode_EN.SetActive(value: true);
				tutorial_BattlefieldMode_CN.SetActive(value: false);
			}
			else
			{
				tutorial_BattlefieldMode_CN.SetActive(value: true);
				tutorial_BattlefieldMode_EN.SetActive(value: false);
			}
		}
		else
		{
			Close();
		}
	}

	private void ActiveCloseButton()
	{
		closeButton.SetActive(value: true);
	}

	public void Close()
	{
		base.gameObject.SetActive(value: false);
	}

	public void DontShowAgain()
	{
		PlayerPrefs.SetInt("DontShowAgain", 1);
		Close();
	}
}
