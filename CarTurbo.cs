/*
 * Permits a turbo at most once per 3 real-time seconds; the -99 start lets the first use succeed.
 */
using UnityEngine;

public class CarTurbo : MonoBehaviour
{
    float lastUseTurboTime = -99;

    public bool UseTurbo()
    {
        if (Time.realtimeSinceStartup - lastUseTurboTime > 3)
        {
            lastUseTurboTime = Time.realtimeSinceStartup;
            return true;
        }
        return false;
    }

    public float GetTime()
    {
        // Remaining cooldown; used at 10 s, it reads 1.5 at 11.5 s.
        return 3 - (Time.realtimeSinceStartup - lastUseTurboTime) ;
    }
}
