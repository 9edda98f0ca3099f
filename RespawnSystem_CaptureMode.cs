/*
 * Finds a spawn position along an ordered line of capture points, the two groups advancing from
 * opposite ends.
 */
using UnityEngine;

public class RespawnSystem_CaptureMode : MonoBehaviour {

    public OccupyPoint[] occupyPoints;

    public Vector3 Respawn() {

        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            // Blue walks up from index 0: the first point not owned by Blue decides, and Blue
            // spawns there if it is index 0, otherwise at the point before it. With owners Blue,
            // Blue, Red the result is point 1; if Blue owns every point, Vector3.zero is returned.
            for (int i = 0; i < occupyPoints.Length; i++)
            {
                if (i == 0) {
                    if (occupyPoints[i].owner != BaseOwner.Blue)
                    {
                        return occupyPoints[i].GetBornPoint().position;
                    }
                }
                else
                {
                    if (occupyPoints[i].owner != BaseOwner.Blue)
                    {
                        return occupyPoints[i - 1].GetBornPoint().position;
                    }
                }
            }
        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            // Red mirrors this from the last index downward, spawning at the point after the first
            // one it does not own.
            for (int i = occupyPoints.Length - 1; i >= 0; i--)
            {
                if (i == (occupyPoints.Length - 1)) {
                    if (occupyPoints[i].owner != BaseOwner.Red)
                    {
                        return occupyPoints[i].GetBornPoint().position;
                    }
                }
                else
                {
                    if (occupyPoints[i].owner != BaseOwner.Red)
                    {
                        return occupyPoints[i + 1].GetBornPoint().position;
                    }
                }
            }
        }
        return Vector3.zero;
    }
}
