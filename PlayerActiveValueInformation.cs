/*
 * Stores a player's daily and weekly activity progress as one integer per key in ObscuredPrefs. It
 * does this through static properties only, so every caller shares the same persisted state and
 * instances carry nothing. Each setter raises UploadPlayerDataSystem.needUploadActiveValuelData
 * and saves right away, so any write, including a reset or a restore, marks the data for upload.
 * ClearTodayData and ClearWeekData zero the daily and weekly keys in two separate sets.
 * GetActiveValueData packs 31 values into one pipe-separated string and SetActiveValueData writes
 * them back by position, so both methods must list the fields in the same order.
 */
using UnityEngine;

public class PlayerActiveValueInformation
{
    /// <summary>
    /// Unlike the other members, this is a plain static field. It is not written to ObscuredPrefs,
    /// does not raise the upload flag, is not packed by GetActiveValueData and is not touched by
    /// either clear method, so it starts false on each run.
    /// </summary>
    public static bool IsPlayingWithFriend = false;

    /// <summary>
    /// Nothing is set here, because every property and method is static; an instance gives no
    /// access beyond what the class name already does.
    /// </summary>
    public PlayerActiveValueInformation()
    {

    }

    /// <summary>
    /// Resets the daily counters and flags to 0. Each assignment goes through its setter, so this
    /// raises the upload flag and calls ObscuredPrefs.Save once per field, about 28 times.
    /// IsGet50KillsByToday_ActiveValue is among the fields reset here, together with the other
    /// daily flags.
    /// </summary>
    public static void ClearTodayData()
    {
        // WeekActiveValue and the two weekly flags are not reset here; ClearWeekData resets them.
        // Clearing both periods takes both calls, and since the two key sets do not overlap,
        // either order gives the same result.
        PlayerActiveValueInformation.TodayActiveValue = 0;
        PlayerActiveValueInformation.IsShareGameToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetPlayWithFriendsOneTimes_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetPlayWithFriendsThreeTimes_ActiveValue = 0;
        PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue = 0;
        PlayerActiveValueInformation.SurvivalTimeMoreThan25MinutesToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue = 0;
        PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue = 0;
        PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue = 0;
        PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue = 0;
        PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue = 0;
        PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue = 0;
        PlayerActiveValueInformation.IsGet50KillsByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGet750PoisonDamageByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGet500BurningDamageByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGet5000CritDamageByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetLogin_ActiveValue = 0;

        // These five threshold flags are daily. IsGetActiveValue600ByWeek_ActiveValue and
        // IsGetActiveValue1200ByWeek_ActiveValue are weekly and keep their values until
        // ClearWeekData runs.
        PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue60ByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue90ByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue120ByToday_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue150ByToday_ActiveValue = 0;

        // The six running totals are zeroed along with the flags, so kills, survival time and the
        // damage totals restart from 0 rather than carrying over.
        PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue = 0;
        PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue = 0;
        PlayerActiveValueInformation.TodayKills_ActiveValue = 0;
        PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue = 0;
        PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue = 0;
        PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue = 0;
    }

    /// <summary>
    /// Resets the weekly total and both weekly flags. Like ClearTodayData it goes through the
    /// setters, so it raises the upload flag and calls ObscuredPrefs.Save three times.
    /// </summary>
    public static void ClearWeekData()
    {
        PlayerActiveValueInformation.WeekActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue600ByWeek_ActiveValue = 0;
        PlayerActiveValueInformation.IsGetActiveValue1200ByWeek_ActiveValue = 0;
    }

    /// <summary>
    /// Every property below has this shape. The getter reads one ObscuredPrefs key and returns 0
    /// when that key has never been written. The setter marks the data for upload, stores the value
    /// and saves at once. It does not compare against the stored value, so assigning the same
    /// number still raises the upload flag and triggers a save.
    /// </summary>
    public static int TodayActiveValue
    {
        get
        {
            // The stored identity is this string, not the property name, and here it carries an
            // extra suffix. Changing any key string would make the getter return 0 for data saved
            // under the old key.
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TodayActiveValue_ActiveValue", 0);
        }
        set
        {
            // The upload flag is set on every assignment before the value is stored, so no setter
            // in this class can change a value without also requesting an upload.
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TodayActiveValue_ActiveValue", value);
            // Saving inside the setter persists each value immediately. Bulk operations such as
            // ClearTodayData and SetActiveValueData therefore save once per field rather than once
            // per call.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int WeekActiveValue
    {
        get
        {
            // Only ClearWeekData resets this total; ClearTodayData leaves it intact, so it
            // survives daily resets.
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("WeekActiveValue_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WeekActiveValue_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// The daily flags are plain ints with no range check, so any value can be stored. 0 is both
    /// the default for a missing key and the value the clear methods write.
    /// </summary>
    public static int IsShareGameToday_ActiveValue
    {
        get
        {
            // Each read goes to ObscuredPrefs and nothing is cached in the class. Reading many
            // properties in a row, as GetActiveValueData does, costs one lookup per read.
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsShareGameToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsShareGameToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetPlayWithFriendsOneTimes_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetPlayWithFriendsOneTimes_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetPlayWithFriendsOneTimes_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetPlayWithFriendsThreeTimes_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetPlayWithFriendsThreeTimes_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetPlayWithFriendsThreeTimes_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsKill5EnemiesInOneGame_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsKill5EnemiesInOneGame_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsKill5EnemiesInOneGame_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This flag has its own key, separate from TodaySurvivalTime_ActiveValue. It is packed at
    /// index 7, while the raw time is packed at indices 6 and 26.
    /// </summary>
    public static int SurvivalTimeMoreThan25MinutesToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SurvivalTimeMoreThan25MinutesToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SurvivalTimeMoreThan25MinutesToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsCompleteAGameBetween11To15_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsCompleteAGameBetween11To15_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsCompleteAGameBetween11To15_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsCompleteAGameBetween16To22_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsCompleteAGameBetween16To22_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsCompleteAGameBetween16To22_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int PoisonEnemyAndLose15HealthAtATime_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("PoisonEnemyAndLose15HealthAtATime_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PoisonEnemyAndLose15HealthAtATime_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int ACritDamageTo100Damage_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ACritDamageTo100Damage_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ACritDamageTo100Damage_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int KnockDownEnemy50MetersAway_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("KnockDownEnemy50MetersAway_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KnockDownEnemy50MetersAway_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int ReducesEnemyMovementSpeedBy60Percent_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ReducesEnemyMovementSpeedBy60Percent_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ReducesEnemyMovementSpeedBy60Percent_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This key is packed and restored at index 14 like the other flags, and ClearTodayData resets
    /// it with them.
    /// </summary>
    public static int IsGet50KillsByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGet50KillsByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGet50KillsByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This flag and the next two sit beside the poison, burning and crit totals further down but
    /// are stored under separate keys. Zeroing a total does not clear its flag; only ClearTodayData
    /// resets both together.
    /// </summary>
    public static int IsGet750PoisonDamageByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGet750PoisonDamageByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGet750PoisonDamageByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGet500BurningDamageByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGet500BurningDamageByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGet500BurningDamageByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGet5000CritDamageByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGet5000CritDamageByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGet5000CritDamageByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// ClearTodayData resets this flag, but GetActiveValueData does not pack it. It is therefore
    /// neither carried in the string nor written back by SetActiveValueData, and its local value
    /// stays as it was across a restore.
    /// </summary>
    public static int IsGetLogin_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetLogin_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetLogin_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This flag and the next four are packed at indices 18 to 22 and reset daily.
    /// </summary>
    public static int IsGetActiveValue30ByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue30ByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue30ByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetActiveValue60ByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue60ByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue60ByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetActiveValue90ByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue90ByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue90ByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetActiveValue120ByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue120ByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue120ByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetActiveValue150ByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue150ByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue150ByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// This flag and IsGetActiveValue1200ByWeek_ActiveValue are packed at indices 23 and 24, and
    /// only ClearWeekData resets them.
    /// </summary>
    public static int IsGetActiveValue600ByWeek_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue600ByWeek_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue600ByWeek_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int IsGetActiveValue1200ByWeek_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("IsGetActiveValue1200ByWeek_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("IsGetActiveValue1200ByWeek_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// From here on the properties hold running totals rather than flags. They are packed at
    /// indices 25 to 30, after all the flags.
    /// </summary>
    public static int PlayWithFriendsTimes_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("PlayWithFriendsTimes_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PlayWithFriendsTimes_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// GetActiveValueData packs this total twice, at index 6 and at index 26, so a string built by
    /// that method carries the same number in both places.
    /// </summary>
    public static int TodaySurvivalTime_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TodaySurvivalTime_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TodaySurvivalTime_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int TodayKills_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("TodayKills_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TodayKills_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// The key matches the property name exactly. A rename of the property must leave this string
    /// as is, or saved totals read back as 0.
    /// </summary>
    public static int PoisonDamagCausedByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("PoisonDamagCausedByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("PoisonDamagCausedByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int BurningDamageCausedByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("BurningDamageCausedByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("BurningDamageCausedByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    public static int CritDamageCausedByToday_ActiveValue
    {
        get
        {
            return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CritDamageCausedByToday_ActiveValue", 0);
        }
        set
        {
            UploadPlayerDataSystem.needUploadActiveValuelData = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CritDamageCausedByToday_ActiveValue", value);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Reads every packed key through its getter and joins the 31 results with '|', giving 30
    /// separators and no trailing one. On a fresh install every getter returns 0, so the result is
    /// 31 zeros, '0|0|...|0'. Position is the only link to SetActiveValueData, so a new field has
    /// to be added at the same index in both methods. A string built before such a change would
    /// then be one part short and make SetActiveValueData throw.
    /// </summary>
    public static string GetActiveValueData()
    {
        // Index map: 0 is the today total and 1 the week total. Indices 2 to 5 are daily flags, 6
        // is survival time, and 7 to 17 are daily flags. Indices 18 to 22 are the daily threshold
        // flags, 23 and 24 the weekly flags, and 25 to 30 the running totals.
        string data = PlayerActiveValueInformation.TodayActiveValue + "|"
                        + PlayerActiveValueInformation.WeekActiveValue + "|"
                        + PlayerActiveValueInformation.IsShareGameToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetPlayWithFriendsOneTimes_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetPlayWithFriendsThreeTimes_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue + "|"
                        + PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue + "|"
                        + PlayerActiveValueInformation.SurvivalTimeMoreThan25MinutesToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue + "|"
                        + PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue + "|"
                        + PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue + "|"
                        + PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue + "|"
                        + PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGet50KillsByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGet750PoisonDamageByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGet500BurningDamageByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGet5000CritDamageByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue60ByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue90ByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue120ByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue150ByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue600ByWeek_ActiveValue + "|"
                        + PlayerActiveValueInformation.IsGetActiveValue1200ByWeek_ActiveValue + "|"

                        + PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue + "|"
                        + PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue + "|"
                        + PlayerActiveValueInformation.TodayKills_ActiveValue + "|"
                        + PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue + "|"
                        + PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue;

        // The string holds only integers and '|', so it needs no escaping, and a value can never
        // contain the separator.
        return data;
    }

    /// <summary>
    /// Writes the values back by position through the setters, so each one is saved and flagged for
    /// upload as a normal assignment would be. A round trip through GetActiveValueData therefore
    /// marks the data for upload even when nothing changed.
    /// </summary>
    public static void SetActiveValueData(string data)
    {
        // A null data throws here, before anything is written. Split keeps empty entries, so
        // 'a||b' yields an empty part that int.Parse later rejects. Parts beyond index 30 are
        // ignored.
        string[] temp = data.Split('|');

        // Fields are written one by one with no prior check, so a failure partway leaves the
        // earlier fields saved. For example, a 20-part string writes indices 0 to 19, then
        // temp[20] throws IndexOutOfRangeException. A part like 'x' throws FormatException, and
        // one beyond the int range throws OverflowException at its own index.
        PlayerActiveValueInformation.TodayActiveValue = int.Parse(temp[0]);
        PlayerActiveValueInformation.WeekActiveValue = int.Parse(temp[1]);
        PlayerActiveValueInformation.IsShareGameToday_ActiveValue = int.Parse(temp[2]);
        PlayerActiveValueInformation.IsGetPlayWithFriendsOneTimes_ActiveValue = int.Parse(temp[3]);
        PlayerActiveValueInformation.IsGetPlayWithFriendsThreeTimes_ActiveValue = int.Parse(temp[4]);
        PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue = int.Parse(temp[5]);
        // The value written here is overwritten by temp[26] further down. A string whose two
        // survival entries differ therefore ends with the index 26 value.
        PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue = int.Parse(temp[6]);
        PlayerActiveValueInformation.SurvivalTimeMoreThan25MinutesToday_ActiveValue = int.Parse(temp[7]);
        PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue = int.Parse(temp[8]);
        PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue = int.Parse(temp[9]);
        PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue = int.Parse(temp[10]);
        PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue = int.Parse(temp[11]);
        PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue = int.Parse(temp[12]);
        PlayerActiveValueInformation.ReducesEnemyMovementSpeedBy60Percent_ActiveValue = int.Parse(temp[13]);
        // Index 14 sits between the movement-speed flag and the poison-damage flag; moving it
        // would shift every later index in both methods.
        PlayerActiveValueInformation.IsGet50KillsByToday_ActiveValue = int.Parse(temp[14]);
        PlayerActiveValueInformation.IsGet750PoisonDamageByToday_ActiveValue = int.Parse(temp[15]);
        PlayerActiveValueInformation.IsGet500BurningDamageByToday_ActiveValue = int.Parse(temp[16]);
        PlayerActiveValueInformation.IsGet5000CritDamageByToday_ActiveValue = int.Parse(temp[17]);
        PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue = int.Parse(temp[18]);
        PlayerActiveValueInformation.IsGetActiveValue60ByToday_ActiveValue = int.Parse(temp[19]);
        PlayerActiveValueInformation.IsGetActiveValue90ByToday_ActiveValue = int.Parse(temp[20]);
        PlayerActiveValueInformation.IsGetActiveValue120ByToday_ActiveValue = int.Parse(temp[21]);
        PlayerActiveValueInformation.IsGetActiveValue150ByToday_ActiveValue = int.Parse(temp[22]);
        PlayerActiveValueInformation.IsGetActiveValue600ByWeek_ActiveValue = int.Parse(temp[23]);
        // Indices 23 and 24 restore the weekly flags, which otherwise only ClearWeekData changes
        // in this class.
        PlayerActiveValueInformation.IsGetActiveValue1200ByWeek_ActiveValue = int.Parse(temp[24]);

        // The running totals come last. The string must reach index 30 for the final line to
        // succeed, so 31 parts is the minimum accepted.
        PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue = int.Parse(temp[25]);
        PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue = int.Parse(temp[26]);
        PlayerActiveValueInformation.TodayKills_ActiveValue = int.Parse(temp[27]);
        PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue = int.Parse(temp[28]);
        PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue = int.Parse(temp[29]);
        // After this line every restored key has been saved and the upload flag is set; nothing in
        // this method clears the flag.
        PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue = int.Parse(temp[30]);
    }
}
