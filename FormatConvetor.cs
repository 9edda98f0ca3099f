/*
 * Static helpers that turn seconds into clock strings and put thousands separators into integers.
 * The time formatters read the seconds from the float's two-decimal text, and CurrencyFormat
 * splits digits recursively through static fields that are reset at the start of each call.
 */
using UnityEngine;
using System.Collections.Generic;


public class FormatConvetor : MonoBehaviour
{
    static string str;
    static string[] strings;
    static int figureInsertCommaIndex;

    public static string TimeFormatTo_mm_ss_ms(float t)
    {
        // t = 125.456 gives "125.46": the last two characters are the hundredths and the text
        // before the separator is whole seconds, so 125 becomes 2 min and "05", giving "2:05.46".
        string str = t.ToString("f2");
        string retVal_ms = str.Remove(0, str.Length - 2);
        string retVal_ss = str.Remove(str.Length - 3);
        int intTime = int.Parse(retVal_ss);
        int min = intTime / 60;
        intTime %= 60;
        retVal_ss = intTime.ToString();
        if (retVal_ss.Length == 1)
        {
            retVal_ss = "0" + retVal_ss;
        }
        return min + ":" + retVal_ss + "." + retVal_ms;
    }

    public static string TimeFormatTo_mm_ss(float t)
    {
        // Same split as above without the hundredths: 125.456 gives "2:05".
        string str = t.ToString("f2");
        string retVal_ss = str.Remove(str.Length - 3);
        int intTime = int.Parse(retVal_ss);
        int min = intTime / 60;
        intTime %= 60;
        retVal_ss = intTime.ToString();
        if (retVal_ss.Length == 1)
        {
            retVal_ss = "0" + retVal_ss;
        }
        return min + ":" + retVal_ss;
    }

    public static string TimeFormatTo_hh_mm_ss(int sceond)
    {
        // 3725 gives hour 1, minute 62 % 60 = 2 and second 5, so "1:02:05"; only minutes and
        // seconds are padded to two digits.
        int hour = Mathf.FloorToInt(sceond / 60f / 60f);
        int min = Mathf.FloorToInt(sceond / 60f) % 60;
        int second = sceond % 60;
        string retValHour = hour.ToString();
        string retValmin = min.ToString();
        string retValSecond = second.ToString();
        if (retValmin.Length == 1)
        {
            retValmin = "0" + retValmin;

        }
        if (retValSecond.Length == 1)
        {
            retValSecond = "0" + retValSecond;
        }
        return retValHour + ":" + retValmin + ":" + retValSecond;
    }

    public static string CurrencyFormat(int num)
    {
        figureInsertCommaIndex = 0;
        str = num.ToString();

        // One comma for each full group of three digits, minus one when the length divides evenly:
        // 7 digits need 2 commas, and 6 digits need 1.
        int needInsertCommaNum = Mathf.FloorToInt(str.Length / 3);
        if (str.Length <= 3)
        {
            return str;
        }

        if (str.Length % 3 == 0)
        {
            needInsertCommaNum--;
        }

        strings = new string[needInsertCommaNum];

        RecheckStringLength();

        return str;
    }

    /// <summary>
    /// Peels off the last three digits into strings while four or more remain, then appends the
    /// groups in reverse with commas: "1234567" leaves "1" and becomes "1,234,567".
    /// </summary>
    static void RecheckStringLength()
    {
        if (str.Length >= 4)
        {
            strings[figureInsertCommaIndex] = str.Substring(str.Length - 3);
            str = str.Remove(str.Length - 3);
            figureInsertCommaIndex++;
            RecheckStringLength();
        }
        else
        {
            for (int i = 0; i < strings.Length; i++)
            {
                str += "," + strings[strings.Length - 1 - i];
            }
        }

    }

    /// <summary>
    /// Swaps the single character at index for str: "abc", 1, "XY" gives "aXYc".
    /// </summary>
    public static string ReplaceIndex(string res, int index, string str)
    {
        return res.Substring(0, index) + str + res.Substring(index + 1);
    }
}
