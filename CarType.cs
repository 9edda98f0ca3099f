/// <summary>
/// Car kinds; each value's number is its position counting from zero.
/// </summary>
public enum CarType
{
    Small4x4,
    Troop,
    Hovercraft,
    Evo,
    Bus,
    Leap,
    Motorbike_Blue,
    Motorbike_Red
}
