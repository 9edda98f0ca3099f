// Stand-in for NGUI's Localization: the chosen language (remembered in PlayerPrefs); no text table, so Get returns the key.
using UnityEngine;

public static class Localization
{
    private static string mLanguage;

    static Localization()
    {
        Engine.Resetting += () => mLanguage = null;
    }

    public static string language
    {
        get
        {
            if (mLanguage == null)
            {
                mLanguage = PlayerPrefs.GetString("Language", "English");
            }
            return mLanguage;
        }
        set
        {
            mLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
    }

    public static string Get(string key, bool warnIfMissing = true)
    {
        return key;
    }
}
