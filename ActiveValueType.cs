/// <summary>
/// The daily and weekly activity tasks and rewards an ActiveValueMission stands for.
/// </summary>
public enum ActiveValueType
{
    IsShareGameToday,
    IsGetPlayWithFriendsOneTimes,
    IsGetPlayWithFriendsThreeTimes,
    IsKill5EnemiesInOneGame,
    SurvivalTimeMoreThan25MinutesToday,
    IsCompleteAGameBetween11To15,
    IsCompleteAGameBetween16To22,
    PoisonEnemyAndLose15HealthAtATime,
    ACritDamageTo100Damage,
    KnockDownEnemy50MetersAway,
    ReducesEnemyMovementSpeedBy60Percent,
    IsGet50KillsByToday,
    IsGet750PoisonDamageByToday,
    IsGet500BurningDamageByToday,
    IsGet5000CritDamageByToday,
    IsGetLogin,
    /// <summary>
    /// The weekly tiers come before the daily ones here, while ActiveValueMenu numbers the daily
    /// chests 1 to 5 and the weekly ones 6 to 7, so enum order is not tier order.
    /// </summary>
    ActiveValue600ByWeek,
    ActiveValue1200ByWeek,
    ActiveValue30ByToday,
    ActiveValue60ByToday,
    ActiveValue90ByToday,
    ActiveValue120ByToday,
    ActiveValue150ByToday
}
