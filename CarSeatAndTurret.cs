using UnityEngine;

/// <summary>
/// One seat of a car. Seat 0 is the driver's. A free seat has isEmpty set and no human.
/// </summary>
[System.Serializable]
public class CarSeatAndTurret
{
    public int index;
    public Transform seat;
    public Transform turret;
    public Transform getOffPoint;
    public bool isEmpty = true;
    public Human human;
}
