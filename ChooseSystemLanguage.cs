/*
 * Sets Localization.language from the system language on the first run only, marking it done in
 * PlayerPrefs.
 */
using UnityEngine;

public class ChooseSystemLanguage : MonoBehaviour
{
	private void Awake()
	{
		AutoSettingLanguage();
	}

	private void AutoSettingLanguage()
	{
		// Once the flag is set, later launches never override the language, so a language picked
		// later is left alone.
		if (PlayerPrefs.GetInt("SetLanguageOnce", 0) == 0)
		{
			switch (Application.systemLanguage)
			{
			default:
				Localization.language = "English";
				PlayerPrefs.SetInt("SetLanguageOnce", 1);
				break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
				Localization.language = "简体中文";
				PlayerPrefs.SetInt("SetLanguageOnce", 1);
				break;
			}
		}
	}
}
