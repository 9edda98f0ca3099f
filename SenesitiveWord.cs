using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Filters names and chat. The word list is built in, so the filter is ready as soon as the class
/// is first used; matching ignores case and looks for each word anywhere in the text.
/// </summary>
public static class SenesitiveWord
{
    private static readonly List<string> blockWords = new List<string>
    {
        "fuck",
        "shit",
        "bitch",
        "asshole",
        "操你",
        "傻逼"
    };

    public static bool isInitialized = true;

    public static bool HasBlockWords(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        string lowerText = text.ToLowerInvariant();
        for (int i = 0; i < blockWords.Count; i++)
        {
            if (lowerText.Contains(blockWords[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the text holds at least one Chinese character.
    /// </summary>
    public static bool IsChinese(string text)
    {
        return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, "[\u4e00-\u9fa5]");
    }

    public static string RemoveChar(string text, string removeChar)
    {
        return RemoveChar(text, new string[] { removeChar });
    }

    /// <summary>
    /// Removes every occurrence of each given string, so spacing letters out does not get a word
    /// past HasBlockWords.
    /// </summary>
    public static string RemoveChar(string text, string[] removeChars)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        for (int i = 0; i < removeChars.Length; i++)
        {
            if (!string.IsNullOrEmpty(removeChars[i]))
            {
                text = text.Replace(removeChars[i], string.Empty);
            }
        }
        return text;
    }
}
