using UnityEngine;

/// <summary>
/// A rectangle of the map where air drops may land. rangeX and rangeZ hold the min (x) and max (y)
/// of the zone, both inclusive; height is the ground height inside it.
/// </summary>
[System.Serializable]
public class AirDropZone
{
    public Vector2 rangeX;
    public Vector2 rangeZ;
    public float height;
}
