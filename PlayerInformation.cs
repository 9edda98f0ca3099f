using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local player's data. Saved values are static properties over ObscuredPrefs keys, so they
/// outlive the process; a setter of data the server keeps raises its UploadPlayerDataSystem flag.
/// The session values (team, channels, room version, match counters) are plain static fields.
/// Owned characters, parachutes and pets are packed strings: records joined by '/', fields by
/// '|', indexed by the item's number. Characters and parachutes hold "state|time|fragments",
/// pets "state|time|fragments|friendly". State 0 is not owned, 1 rented for 7 days, 2 rented for
/// 30 days, 3 owned for good; time is when a rental started ("yyyy-M-d HH:mm:ss").
/// </summary>
public class PlayerInformation
{
    /// <summary>The ServerIPs of a device that has none saved (a first launch, or after a log out).</summary>
    public static string DefaultServerIPs = "127.0.0.1|5055|http://127.0.0.1/";

    private const int CharactersCount = 19;
    private const int ParachutesCount = 3;
    private const int PetsCount = 2;

    private const int SevenDaysSeconds = 604800;
    private const int ThirtyDaysSeconds = 2592000;

    private const int LastTeammatesLimit = 20;

    /// <summary>
    /// Score needed to leave each level: level 1 (Bronze) ends at 100, level 6 (Master) at 2100;
    /// level 7 (King of Survival) is the last.
    /// </summary>
    private static readonly int[] LevelUpScores = { 100, 300, 600, 1000, 1500, 2100 };

    private static readonly string[] DefaultShortcutChatMessages =
    {
        "Follow me",
        "Wait for me",
        "Need help!",
        "Enemy ahead",
        "Need medkit",
        "Need ammo",
        "Get in the car",
        "Good game"
    };

    /// <summary>
    /// Photon game version for rooms; set from the server's version list each launch.
    /// </summary>
    public static string RoomVersion = string.Empty;

    public static string MyTeamID = string.Empty;
    public static string MyTeamChannel = string.Empty;
    public static string MyArmyGroupID = string.Empty;
    public static string MyArmyGroupChannel = string.Empty;
    public static string MyRoomChannel = string.Empty;

    /// <summary>
    /// Match currency of the supplies shop; GameMainMenu clears it.
    /// </summary>
    public static int Honor;

    public static int StartGamePlayersCount;

    public static int UsingControllerType;

    /// <summary>
    /// Seconds between free gifts; FreeGiftTimer restarts its countdown at the same three hours.
    /// </summary>
    public static int nextFreeGiftNeedSecond = 10800;

    public PlayerInformation()
    {

    }

    /// <summary>
    /// Empty until the player registers; LoginSystem and UploadPlayerDataSystem treat an empty
    /// number as not logged in.
    /// </summary>
    public static string PhoneNumber
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("PhoneNumber", string.Empty);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("PhoneNumber", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static string VerificationCode
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("VerificationCode", string.Empty);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("VerificationCode", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static string MyName
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("MyName", string.Empty);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("MyName", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// "cn" or "us". ChooseServer turns any other value into "cn" and the network setup only
    /// connects for those two, so the default is "cn".
    /// </summary>
    public static string NowServer
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("NowServer", "cn");
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("NowServer", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// '|'-separated: the Photon host, its port (parsed as an int), and the URL GameNetwork posts
    /// to; DefaultServerIPs until one is saved.
    /// </summary>
    public static string ServerIPs
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("ServerIPs", DefaultServerIPs);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("ServerIPs", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int Money
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Money", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadMoneyAndDiamond = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Money", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int Diamond
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Diamond", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadMoneyAndDiamond = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Diamond", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int VipLv
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("VipLv", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadVipLv = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("VipLv", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalPaymentAmount
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalPaymentAmount", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadTotalPaymentAmount = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalPaymentAmount", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Index into the owned characters; 0 is the default character every player owns.
    /// </summary>
    public static int UsingCharacter
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("UsingCharacter", 0);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("UsingCharacter", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Index into the owned parachutes; 0 is the default parachute every player owns.
    /// </summary>
    public static int UsingParachute
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("UsingParachute", 0);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("UsingParachute", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Index into the owned pets; -1 means no pet.
    /// </summary>
    public static int UsingPet
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("UsingPet", -1);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("UsingPet", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static bool IsTutorialFinish
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsTutorialFinish", 0) == 1;
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsTutorialFinish", value ? 1 : 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TestPass
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TestPass", 0);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TestPass", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Set when today's top-10 list has been read; cleared on a new day.
    /// </summary>
    public static bool IsGotTodayTop10
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGotTodayTop10", 0) == 1;
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGotTodayTop10", value ? 1 : 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Level follows from this total (see Level).
    /// </summary>
    public static int TotalScore
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalScore", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalScore", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalPlayCount
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalPlayCount", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalPlayCount", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalChiJiCount
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalChiJiCount", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalChiJiCount", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Cleared by SetMonthDateTime when the month changes.
    /// </summary>
    public static int MonthChiJiCount
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("MonthChiJiCount", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("MonthChiJiCount", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Today's wins; cleared by SetTodayDateTime when the day changes.
    /// </summary>
    public static int TodayBestChiJiScore
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TodayBestChiJiScore", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TodayBestChiJiScore", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalKills
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalKills", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalKills", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalDeath
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalDeath", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalDeath", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalDamage
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalDamage", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalDamage", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalHeals
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalHeals", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalHeals", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TotalRescues
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalRescues", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalRescues", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Seconds.
    /// </summary>
    public static int TotalTimePlayed
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalTimePlayed", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalTimePlayed", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Counts the days on which the synced clock was seen; raised by SetTodayDateTime.
    /// </summary>
    public static int TotalLoginDays
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TotalLoginDays", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TotalLoginDays", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This week's count for the weekly leaderboard; cleared by SetLastMondayDateTime.
    /// </summary>
    public static int weekSurviveQuantity
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("WeekSurviveQuantity", 0);
        }
        set
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WeekSurviveQuantity", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Keeps the best kills of one match: a lower value than the stored one is ignored.
    /// </summary>
    public static int MostKills
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("MostKills", 0);
        }
        set
        {
            if (value > MostKills)
            {
                UploadPlayerDataSystem.needUploadPersonalData = true;
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("MostKills", value);
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
            }
        }
    }

    private static int MeanSurvivalTime
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("MeanSurvivalTime", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("MeanSurvivalTime", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// The day ("yyyy-M-d"), month ("yyyy-M") and week's Monday ("yyyy-M-d") last seen on the
    /// synced clock. They travel with the personal data so a restore does not start a new period.
    /// </summary>
    private static string TodayDateTime
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("TodayDateTime", string.Empty);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("TodayDateTime", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    private static string MonthDateTime
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("MonthDateTime", string.Empty);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("MonthDateTime", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    private static string LastMondayDateTime
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("LastMondayDateTime", string.Empty);
        }
        set
        {
            UploadPlayerDataSystem.needUploadPersonalData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("LastMondayDateTime", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// The leaderboards rank all-time wins and kills.
    /// </summary>
    public static int surviveQuantity
    {
        get
        {
            return TotalChiJiCount;
        }
    }

    public static int totalKillsQuantity
    {
        get
        {
            return TotalKills;
        }
    }

    /// <summary>
    /// 1 to 7, from TotalScore: each entry of LevelUpScores reached is one level up.
    /// </summary>
    public static int Level
    {
        get
        {
            int totalScore = TotalScore;
            int level = 1;
            for (int i = 0; i < LevelUpScores.Length; i++)
            {
                if (totalScore >= LevelUpScores[i])
                {
                    level++;
                }
            }
            return level;
        }
    }

    /// <summary>
    /// The total score that ends this level; the last level shows the score that reached it.
    /// </summary>
    public static int GetNextLevelScore(int level)
    {
        int index = Mathf.Clamp(level - 1, 0, LevelUpScores.Length - 1);
        return LevelUpScores[index];
    }

    /// <summary>
    /// The stake taken when a battle-royale match starts: 0 at level 1, 2 more for each level above.
    /// It is negative because GameManager adds it to TotalScore; a finished match pays it back,
    /// a disconnect keeps it.
    /// </summary>
    public static int TakeOffScoreOnStart(int level)
    {
        return -2 * (Mathf.Max(level, 1) - 1);
    }

    /// <summary>
    /// Placement score at the end of a match. rankPercent is the share of players still alive when
    /// this player finished (1 to 100): each 5 percent fewer is 1 point, a win adds 10, and each
    /// level above 1 costs 1 point, never going below 0. For example the winner of 40 (3 percent)
    /// at level 1 gets 19 + 10 = 29.
    /// </summary>
    public static int GetScoreWhenEnd(int rankPercent, int level, bool isWin)
    {
        int score = (100 - Mathf.Clamp(rankPercent, 0, 100)) / 5;
        if (isWin)
        {
            score += 10;
        }
        return Mathf.Max(score - (Mathf.Max(level, 1) - 1), 0);
    }

    /// <summary>
    /// Keeps the mean survival time in seconds over TotalPlayCount matches, this one included
    /// (GameManager counts the match when it starts).
    /// </summary>
    public static void SetMeanSurvivalTime(int gameSecond)
    {
        int playCount = Mathf.Max(TotalPlayCount, 1);
        MeanSurvivalTime = (int)(((long)MeanSurvivalTime * (playCount - 1) + gameSecond) / playCount);
    }

    public static string GetPlayerNetworkID()
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("PlayerNetworkID", string.Empty);
    }

    public static void SetPlayerNetworkID(string id)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("PlayerNetworkID", id);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// A new day on the synced clock clears today's wins, the top-10 mark and the daily activity
    /// data, and counts one more login day. The same day again changes nothing.
    /// </summary>
    public static void SetTodayDateTime(DateTime nowDateTime)
    {
        string today = nowDateTime.ToString("yyyy-M-d");
        if (TodayDateTime != today)
        {
            TodayDateTime = today;
            TodayBestChiJiScore = 0;
            IsGotTodayTop10 = false;
            TotalLoginDays = TotalLoginDays + 1;
            PlayerActiveValueInformation.ClearTodayData();
        }
    }

    /// <summary>
    /// A new month clears the month's wins.
    /// </summary>
    public static void SetMonthDateTime(DateTime nowDateTime)
    {
        string month = nowDateTime.ToString("yyyy-M");
        if (MonthDateTime != month)
        {
            MonthDateTime = month;
            MonthChiJiCount = 0;
        }
    }

    /// <summary>
    /// Weeks start on Monday. A new week clears the weekly activity data and the week's count.
    /// </summary>
    public static void SetLastMondayDateTime(DateTime nowDateTime)
    {
        int daysFromMonday = ((int)nowDateTime.DayOfWeek + 6) % 7;
        string lastMonday = nowDateTime.Date.AddDays(-daysFromMonday).ToString("yyyy-M-d");
        if (LastMondayDateTime != lastMonday)
        {
            LastMondayDateTime = lastMonday;
            weekSurviveQuantity = 0;
            PlayerActiveValueInformation.ClearWeekData();
        }
    }

    /// <summary>
    /// When the last free gift was taken, as FreeGiftTimer writes it; empty means never, so the
    /// first gift is ready at once.
    /// </summary>
    public static string theLastGotFreeGiftDateTime
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("TheLastGotFreeGiftDateTime", string.Empty);
        }
    }

    public static void SetFreeGiftTime(string dateTime)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("TheLastGotFreeGiftDateTime", dateTime);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// The teammates of recent matches, newest first, as "id|name" records joined by '/'.
    /// Assigning one "id|name" record puts it in front, drops an older record of the same id and
    /// keeps at most LastTeammatesLimit records.
    /// </summary>
    public static string LastTeammate
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("LastTeammate", string.Empty);
        }
        set
        {
            string id = value.Split('|')[0];
            List<string> teammates = new List<string>();
            teammates.Add(value.Replace("/", string.Empty));
            string[] oldTeammates = LastTeammate.Split('/');
            for (int i = 0; i < oldTeammates.Length && teammates.Count < LastTeammatesLimit; i++)
            {
                if (oldTeammates[i] != string.Empty && oldTeammates[i].Split('|')[0] != id)
                {
                    teammates.Add(oldTeammates[i]);
                }
            }
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("LastTeammate", string.Join("/", teammates.ToArray()));
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Friend requests kept for when chat is connected, as "id|name" records joined by '/'.
    /// </summary>
    public static string GetTempSaveFriendRequest()
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("TempSaveFriendRequest", string.Empty);
    }

    /// <summary>
    /// Keeps a request for later; a second request from the same id is not kept twice.
    /// </summary>
    public static void AddTempSaveFriendRequest(string id, string name)
    {
        string requests = GetTempSaveFriendRequest();
        string[] records = requests.Split('/');
        for (int i = 0; i < records.Length; i++)
        {
            if (records[i] != string.Empty && records[i].Split('|')[0] == id)
            {
                return;
            }
        }
        string record = id + "|" + name.Replace("/", string.Empty).Replace("|", string.Empty);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("TempSaveFriendRequest", requests == string.Empty ? record : requests + "/" + record);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static void ClearTempSaveFriendRequest()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("TempSaveFriendRequest", string.Empty);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// One message per shortcut chat button, joined by '|'.
    /// </summary>
    public static string ShortcutChatMessages
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("ShortcutChatMessages", string.Join("|", DefaultShortcutChatMessages));
        }
    }

    /// <summary>
    /// Replaces one button's message; a '|' in it is dropped so the layout holds.
    /// </summary>
    public static void SetShortcutChatMessages(int index, string message)
    {
        List<string> messages = new List<string>(ShortcutChatMessages.Split('|'));
        while (messages.Count <= index)
        {
            messages.Add(string.Empty);
        }
        messages[index] = message.Replace("|", string.Empty);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("ShortcutChatMessages", string.Join("|", messages.ToArray()));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    #region Owned characters, parachutes and pets

    public static string GetOwnCharacters()
    {
        return FillRecords(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("OwnCharacters", string.Empty), CharactersCount, "3||0", "0||0");
    }

    /// <summary>
    /// Stores the whole packed string, as the server returns it.
    /// </summary>
    public static void SetOwnCharacters(string data)
    {
        UploadPlayerDataSystem.needUploadCharactersData = true;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("OwnCharacters", data.Trim());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static void SetOwnCharacters(int num, string state, string time, string fragments)
    {
        SetOwnCharacters(SetRecord(GetOwnCharacters(), num, state + "|" + time + "|" + fragments));
    }

    /// <summary>
    /// Sets only the state; a rental (1 or 2) starts now, fragments are kept.
    /// </summary>
    public static void SetOwnCharacters_Temp(int num, string state)
    {
        string time = (state == "1" || state == "2") ? GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss") : string.Empty;
        SetOwnCharacters(num, state, time, GetOwnCharacters().Split('/')[num].Split('|')[2]);
    }

    /// <summary>
    /// Brings a saved characters string to the current layout: one record for every character
    /// and three fields in each.
    /// </summary>
    public static void ChangeCharactersFormat()
    {
        string saved = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("OwnCharacters", string.Empty);
        if (saved != GetOwnCharacters())
        {
            SetOwnCharacters(GetOwnCharacters());
        }
    }

    public static string GetOwnParachutes()
    {
        return FillRecords(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("OwnParachutes", string.Empty), ParachutesCount, "3||0", "0||0");
    }

    public static void SetOwnParachutes(string data)
    {
        UploadPlayerDataSystem.needUploadParachutesData = true;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("OwnParachutes", data.Trim());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static void SetOwnParachutes(int num, string state, string time, string fragments)
    {
        SetOwnParachutes(SetRecord(GetOwnParachutes(), num, state + "|" + time + "|" + fragments));
    }

    public static string GetOwnPets()
    {
        return FillRecords(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("OwnPets", string.Empty), PetsCount, "0||0|0", "0||0|0");
    }

    public static void SetOwnPets(string data)
    {
        UploadPlayerDataSystem.needUploadPetsData = true;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("OwnPets", data.Trim());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static void SetOwnPets(int num, string state, string time, string fragments, string friendly)
    {
        SetOwnPets(SetRecord(GetOwnPets(), num, state + "|" + time + "|" + fragments + "|" + friendly));
    }

    /// <summary>
    /// A character rented for 7 days (state 1) or 30 days (state 2) is past due once that long has
    /// passed since its rental started; it goes back to not owned with no fragments, as the shop
    /// does, and a past-due character in use is swapped for the default one.
    /// </summary>
    public static void CalculateCharactersIsPastDue(DateTime nowDateTime)
    {
        string characters = GetOwnCharacters();
        string checkedCharacters = TakeBackPastDue(characters, nowDateTime);
        if (checkedCharacters != characters)
        {
            string[] records = checkedCharacters.Split('/');
            if (UsingCharacter >= records.Length || records[UsingCharacter].Split('|')[0] == "0")
            {
                UsingCharacter = 0;
            }
            SetOwnCharacters(checkedCharacters);
        }
    }

    /// <summary>
    /// The same rule for parachutes; a past-due parachute in use is swapped for the default one.
    /// </summary>
    public static void CalculateParachutesIsPastDue(DateTime nowDateTime)
    {
        string parachutes = GetOwnParachutes();
        string checkedParachutes = TakeBackPastDue(parachutes, nowDateTime);
        if (checkedParachutes != parachutes)
        {
            string[] records = checkedParachutes.Split('/');
            if (UsingParachute >= records.Length || records[UsingParachute].Split('|')[0] == "0")
            {
                UsingParachute = 0;
            }
            SetOwnParachutes(checkedParachutes);
        }
    }

    private static string TakeBackPastDue(string data, DateTime nowDateTime)
    {
        string[] records = data.Split('/');
        for (int i = 0; i < records.Length; i++)
        {
            string[] fields = records[i].Split('|');
            int rentSeconds = fields[0] == "1" ? SevenDaysSeconds : (fields[0] == "2" ? ThirtyDaysSeconds : 0);
            if (rentSeconds > 0 && (nowDateTime - TimeTools.StringToDateTime(fields[1])).TotalSeconds >= rentSeconds)
            {
                records[i] = "0||0";
            }
        }
        return string.Join("/", records);
    }

    /// <summary>
    /// Gives a packed string every record up to count and every record the fields of the default
    /// one: record 0 defaults to firstRecord, the others to otherRecord. Extra records are kept.
    /// </summary>
    private static string FillRecords(string data, int count, string firstRecord, string otherRecord)
    {
        List<string> records = new List<string>(data == string.Empty ? new string[0] : data.Split('/'));
        while (records.Count < count)
        {
            records.Add(records.Count == 0 ? firstRecord : otherRecord);
        }
        for (int i = 0; i < records.Count; i++)
        {
            string[] defaultFields = (i == 0 ? firstRecord : otherRecord).Split('|');
            List<string> fields = new List<string>(records[i].Split('|'));
            while (fields.Count < defaultFields.Length)
            {
                fields.Add(defaultFields[fields.Count]);
            }
            records[i] = string.Join("|", fields.ToArray());
        }
        return string.Join("/", records.ToArray());
    }

    private static string SetRecord(string data, int num, string record)
    {
        string[] records = data.Split('/');
        records[num] = record;
        return string.Join("/", records);
    }

    #endregion

    #region Personal data

    /// <summary>
    /// Packs the statistics and period marks into one '|'-separated string of 17 fields, in the
    /// order SetPersonalData reads them.
    /// </summary>
    public static string GetPersonalData()
    {
        return TotalScore + "|"
            + TotalPlayCount + "|"
            + TotalChiJiCount + "|"
            + MonthChiJiCount + "|"
            + TodayBestChiJiScore + "|"
            + TotalKills + "|"
            + TotalDeath + "|"
            + TotalDamage + "|"
            + TotalHeals + "|"
            + TotalRescues + "|"
            + TotalTimePlayed + "|"
            + MostKills + "|"
            + MeanSurvivalTime + "|"
            + TotalLoginDays + "|"
            + TodayDateTime + "|"
            + MonthDateTime + "|"
            + LastMondayDateTime;
    }

    /// <summary>
    /// Restores the fields GetPersonalData packs. A missing field or a number that does not parse
    /// keeps the value already stored.
    /// </summary>
    public static void SetPersonalData(string data)
    {
        string[] temp = data.Trim().Split('|');
        TotalScore = ReadInt(temp, 0, TotalScore);
        TotalPlayCount = ReadInt(temp, 1, TotalPlayCount);
        TotalChiJiCount = ReadInt(temp, 2, TotalChiJiCount);
        MonthChiJiCount = ReadInt(temp, 3, MonthChiJiCount);
        TodayBestChiJiScore = ReadInt(temp, 4, TodayBestChiJiScore);
        TotalKills = ReadInt(temp, 5, TotalKills);
        TotalDeath = ReadInt(temp, 6, TotalDeath);
        TotalDamage = ReadInt(temp, 7, TotalDamage);
        TotalHeals = ReadInt(temp, 8, TotalHeals);
        TotalRescues = ReadInt(temp, 9, TotalRescues);
        TotalTimePlayed = ReadInt(temp, 10, TotalTimePlayed);
        // MostKills only rises through its setter, so a restore writes the key directly.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("MostKills", ReadInt(temp, 11, MostKills));
        MeanSurvivalTime = ReadInt(temp, 12, MeanSurvivalTime);
        TotalLoginDays = ReadInt(temp, 13, TotalLoginDays);
        if (temp.Length > 16)
        {
            TodayDateTime = temp[14];
            MonthDateTime = temp[15];
            LastMondayDateTime = temp[16];
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    private static int ReadInt(string[] fields, int index, int current)
    {
        int value;
        if (index < fields.Length && int.TryParse(fields[index], out value))
        {
            return value;
        }
        return current;
    }

    #endregion
}
