using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The schedule of one air drop: the plane route, when the crate and its sign appear, and the
/// items and cars it lands. Times are match seconds from GameSyncTimer.
/// </summary>
public class AirDropInfo
{
    public Vector3 airplaneStartPoint;
    public Vector3 airplaneEndPoint;
    public float airplaneStartTime;
    public float airplaneMoveSpeed;

    public Vector3 airDropObjAndSignStartPoint;
    public float airDropObjAndSignStartTime;
    public float airDropFallSpeed;

    public Vector3 itemsCreateStartPoint;
    public float itemsCreateStartTime;

    public List<GameItem> gameItemList;
    public List<Car> carList;
}
