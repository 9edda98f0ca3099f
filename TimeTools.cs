using System;
using System.Globalization;

/// <summary>
/// Date helpers for the times the game stores as text ("yyyy-M-d HH:mm:ss", "yyyy-M-d HH:mm",
/// "yyyy-M-d", or DateTime.ToString() in the current culture).
/// </summary>
public static class TimeTools
{
    /// <summary>
    /// Reads a stored time. An empty or unreadable text gives DateTime.MinValue, so a time that was
    /// never set counts as long past.
    /// </summary>
    public static DateTime StringToDateTime(string text)
    {
        DateTime dateTime;
        if (string.IsNullOrEmpty(text))
        {
            return DateTime.MinValue;
        }
        if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out dateTime))
        {
            return dateTime;
        }
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
        {
            return dateTime;
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// Whole seconds from targetDateTime to theLastDateTime, clamped to the int range. For example
    /// 12:01:00 and 12:00:00 give 60.
    /// </summary>
    public static int GetTheLastDateTimeToTargetDateTimePassedSecond(DateTime theLastDateTime, DateTime targetDateTime)
    {
        double seconds = (theLastDateTime - targetDateTime).TotalSeconds;
        if (seconds >= int.MaxValue)
        {
            return int.MaxValue;
        }
        if (seconds <= int.MinValue)
        {
            return int.MinValue;
        }
        return (int)seconds;
    }
}
