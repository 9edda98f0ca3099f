/*
 * Static helpers: text formatting for times and comma-grouped numbers, an on-screen test against
 * the camera tagged GameCamera, a digit check, a screenshot coroutine and a rotation in the
 * horizontal plane. Format_Currency sets up the static str, strings and figureInsertCommaIndex,
 * and the recursive RecheckStringLength then works on them, so it only makes sense when called
 * from there.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class GameCommonlyMethod : MonoBehaviour
{
    static string str;
    static string[] strings;
    static int figureInsertCommaIndex;
    static Camera mainCam;//摄像机  
    static Rect screenRect;

    //格式化时间
    public static string Format_Time_mm_ss_ms(float t)
    {
        // Rounds to two decimals first, then splits the text. For 125.678 the text is "125.68",
        // the fraction is "68" and 125 seconds become 2 minutes and 5, giving "2:05.68". 59.999
        // rounds up to "1:00.00". The split assumes a one-character decimal separator.
        string str0 = t.ToString("f2");
        string str2 = str0.Remove(0, str0.Length - 2);
        string str1 = str0.Remove(str0.Length - 3);
        int i = int.Parse(str1);
        int m = i / 60;
        i = i % 60;
        str1 = i.ToString();
        if (str1.Length == 1)
        {
            str1 = "0" + str1;
        }
        return m + ":" + str1 + "." + str2;
    }

    public static string Format_Time_ss_ms(float t)
    {
        string str0 = t.ToString("f2");
        string str2 = str0.Remove(0, str0.Length - 2);
        string str1 = str0.Remove(str0.Length - 3);

        return str1 + "." + str2;
    }

    public static string Format_Time_mm_ss(float t)
    {
        string str0 = t.ToString("f2");
        // Drops the separator and fraction after rounding, so 125.678 gives "2:05" and 59.996
        // gives "1:00".
        string str1 = str0.Remove(str0.Length - 3);
        int i = int.Parse(str1);
        int m = i / 60;
        i = i % 60;
        str1 = i.ToString();
        if (str1.Length == 1)
        {
            str1 = "0" + str1;
        }
        return m + ":" + str1;
    }

    public static string Format_Time_hh_mm_ss(int sceond)
    {
        // For 3725 seconds: 1 hour, 62 % 60 = 2 minutes and 5 seconds, giving "1:02:05". Only
        // minutes and seconds are zero-padded.
        int hh = Mathf.FloorToInt(sceond / 60f / 60);
        int mm = Mathf.FloorToInt(sceond / 60f) % 60;
        int ss = sceond % 60;
        string strHH = hh.ToString(), strMM = mm.ToString(), strSS = ss.ToString();
        if (strMM.Length == 1) strMM = "0" + strMM;
        if (strSS.Length == 1) strSS = "0" + strSS;
        return strHH + ":" + strMM + ":" + strSS;
    }

    //数字替换货币显示方式
    public static string Format_Currency(int num)
    {
        figureInsertCommaIndex = 0;
        str = num.ToString();
        //获取字段长度，按照 3 分段
        int hcf = Mathf.FloorToInt(str.Length / 3);
        //小于3 长度不变
        if (str.Length <= 3)
        {
            return str;
        }
        // A length that is a multiple of 3 needs one chunk fewer: "123456" drops from 2 to 1
        // chunk, while "1234567" keeps 2.
        if (str.Length % 3 == 0)
        {
            hcf -= 1;
        }
        //创建string 数组 七个含义
        //百，千，万，十万，百万，千万， 亿
        strings = new string[hcf];

        RecheckStringLength();

        return str;
    }

    /// <summary>
    /// Peels three digits at a time off the right of str into strings, then appends them back in
    /// reverse order with commas. "1234567" stores "567" and then "234", leaves "1", and rebuilds
    /// "1,234,567".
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
                str += "," + strings[strings.Length - i - 1];
            }
        }
    }

    /// 给字符串指定位置填充字符
    public static string ReplaceIndex(string res, int index, string str)
    {
        // Replaces exactly the one character at index, which must lie inside res, with str, which
        // may be longer. ("abcd", 1, "XY") gives "aXYcd".
        return res.Substring(0, index) + str + res.Substring(index + 1);
    }

    public static bool CheckVisible(Transform _transform)
    {
        if (mainCam == null)
        {
            mainCam = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<GameCamera>().myCamera;
            // The screen rectangle is taken once, so it keeps the resolution seen on the first
            // call.
            screenRect = new Rect(0, 0, Screen.width, Screen.height);
        }
        Vector3 pos = mainCam.WorldToScreenPoint(_transform.position);

        // Only the x and y screen coordinates are compared with the rectangle.
        if (!screenRect.Contains(pos))
        {
            return false;
        }
        return true;
    }

    public static bool IsNum(string str)
    {
        // An empty string has no failing character, so it counts as a number.
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] < '0' || str[i] > '9') return false;
        }
        return true;
    }

    //截屏
    public static IEnumerator CaptureScreenshot(string name)
    {
        string newPath = name;

        newPath = name;
        // Must be started with StartCoroutine. It waits until the file exists or about one second
        // has passed.
        Application.CaptureScreenshot(newPath);

        float time = Time.time;
        bool b = false;
        yield return new WaitUntil(() => { b = File.Exists(name); return b || Time.time - time > 1; });

        string str = name;
        if (b == false)
        {
            str = "截屏出错！";
        }

    }

    //向量旋转
    public static Vector3 DirectionRotate(Vector3 inputDirection, float rotateAngle)
    {
        Vector3 returnDirection = Vector3.zero;

        float degree = 0.017453292f * rotateAngle;

        // Rotates x and z by the angle, converted from degrees to radians. y stays zero, so
        // (1,0,0) turned by 90 gives about (0,0,1).
        returnDirection.x = inputDirection.x * Mathf.Cos(degree) - inputDirection.z * Mathf.Sin(degree);
        returnDirection.z = inputDirection.x * Mathf.Sin(degree) + inputDirection.z * Mathf.Cos(degree);

        return returnDirection;
    }
}
