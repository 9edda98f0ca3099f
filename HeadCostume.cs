/// <summary>
/// Names a head costume; HeadCostumeInfo only holds it.
/// </summary>
public enum HeadCostume
{
}
