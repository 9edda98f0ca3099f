/// <summary>
/// OccupyPoint.owner is an int (0 none, 1 blue, 2 red); RespawnSystem_CaptureMode compares it with
/// these, so they are int constants with the same values.
/// </summary>
public static class BaseOwner
{
    public const int Blue = 1;
    public const int Red = 2;
}
