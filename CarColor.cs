/// <summary>
/// Names a car paint; CarChangeColor only stores and compares it.
/// </summary>
public enum CarColor
{
}
