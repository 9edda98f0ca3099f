/*
 * Polls the localization language once a second and shows this GameObject only while the language
 * is English.
 */
using UnityEngine;

public class CloseWhenISO : MonoBehaviour
{
	private void Start()
	{
		// Polling picks up language changes made after Start, since none is reported here.
		InvokeRepeating("CheckLanguage", 0f, 1f);
	}

	private void CheckLanguage()
	{
		if (Localization.language == "English")
		{
			base.gameObject.SetActive(value: true);
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
	}
}
