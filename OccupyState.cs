/// <summary>
/// Five states: paused, or the blue or red side's value going up or down.
/// </summary>
public enum OccupyState
{
    Pause,
    BlueGoUp,
    BlueGoDown,
    RedGoUp,
    RedGoDown
}
