/*
 * Static helpers that return random points on the horizontal plane, with y always 0, for placing
 * things around an origin.
 */
using UnityEngine;

public class MyRandom : MonoBehaviour {

    public static Vector3 BetweenTwoCubesRandomPoint2D(float minHalfOfCubeSide, float maxHalfOfCubeSide)
    {
        Vector3 point = Vector3.zero;
        point.y = 0;

        // r1 picks one axis to land in the band from min to max+1 on a random side, while the
        // other axis spans -max to max+1. Example with min 5 and max 10: x falls in 5..11 or
        // -11..-5, and z falls in -10..11.
        int r1 = UnityEngine.Random.Range(0, 2);
        int r2 = 0;
        if (r1 == 0)
        {
            r2 = UnityEngine.Random.Range(0, 2);
            point.x += r2 == 0 ? UnityEngine.Random.Range(minHalfOfCubeSide, maxHalfOfCubeSide + 1) : UnityEngine.Random.Range(-minHalfOfCubeSide, -maxHalfOfCubeSide - 1);
            point.z += UnityEngine.Random.Range(-maxHalfOfCubeSide, maxHalfOfCubeSide + 1);
        }
        else
        {
            point.x += UnityEngine.Random.Range(-maxHalfOfCubeSide, maxHalfOfCubeSide + 1);
            r2 = UnityEngine.Random.Range(0, 2);
            point.z += r2 == 0 ? UnityEngine.Random.Range(minHalfOfCubeSide, maxHalfOfCubeSide + 1) : UnityEngine.Random.Range(-minHalfOfCubeSide, -maxHalfOfCubeSide - 1);
        }

        return point;
    }

    public static Vector3 BetweenTwoSpheresRandomPoint2D(float minSphereRadius, float maxSphereRadius)
    {
        // Picks a random horizontal direction and scales it to a length from min to max+1; if both
        // components come out zero, the point is the origin.
        Vector3 direc = new Vector3(UnityEngine.Random.Range(-1f, 1.1f), 0, UnityEngine.Random.Range(-1f, 1.1f));
        Vector3 point = direc.normalized * UnityEngine.Random.Range(minSphereRadius, maxSphereRadius + 1);

        return point;
    }

    public static Vector3 SpheresSideRandomPoint2D(float radius)
    {
        Vector3 direc = new Vector3(UnityEngine.Random.Range(-1f, 1.1f), 0, UnityEngine.Random.Range(-1f, 1.1f));
        Vector3 point = direc.normalized * radius;

        return point;
    }
}
