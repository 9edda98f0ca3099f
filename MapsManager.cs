/*
 * Holds a grid of map chunks, where map2DArray[x].maps[y] is one chunk, and forwards rebuild
 * requests to them. ShowMap currently just invokes its callback at once without touching any
 * chunk.
 */
using UnityEngine;

public class MapsManager: MonoBehaviour
{
    public Map2DArray[] map2DArray;
    public void ShowMap(int x,int y,System.Action callBack)
    {
        ResetNearMapsCheckDistanceTime(x, y,callBack);
    }

    void ResetNearMapsCheckDistanceTime(int x,int y, System.Action callBack)
    {
        callBack();
    }

    /// <summary>
    /// Out-of-range x or y does nothing. Otherwise the chunk builds all at once if not yet built
    /// and resets its tracked objects.
    /// </summary>
    void ResetMapsCheckDistanceTime(int x,int y,bool showNow)
    {
        if (x >= 0 && x < map2DArray.Length)
        {
            if (y >= 0 && y < map2DArray[x].maps.Length)
            {
                map2DArray[x].maps[y].ResetCheckDistanceTime(false, true, showNow);
            }
        }
    }

    /// <summary>
    /// When x or y is out of range, no chunk is touched and callBack is never invoked.
    /// </summary>
    public void ResetMapsCheckDistanceTime(int x, int y, System.Action callBack,bool showNow)
    {
        if (x >= 0 && x < map2DArray.Length)
        {
            if (y >= 0 && y < map2DArray[x].maps.Length)
            {
                map2DArray[x].maps[y].ResetCheckDistanceTime(callBack, false, showNow);
            }
        }
    }

    /// <summary>
    /// instantiate all .
    /// </summary>
    void InstantiateAll()
    {
        // Every chunk builds one prefab per frame and is shown now, and its tracked objects are
        // left unreset.
        for(int i = 0; i < map2DArray.Length; i++)
        {
            for(int j = 0; j < map2DArray[i].maps.Length; j++)
            {
                map2DArray[i].maps[j].ResetCheckDistanceTime(true, false,true);
            }
        }
    }

}
