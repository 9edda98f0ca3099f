/// <summary>
/// How a shop character, parachute or pet is obtained.
/// </summary>
public enum CommodityGetWays
{
    Money,
    Diamond,
    Cash,
    Share,
    ChiJiCount,
    TotalLogin,
    TodayTop10,
    SkinFragments
}
