/*
 * Pulses a projector's orthographic size between a base size and 0.2 units above it. SetSize sets
 * that base and starts the size growing. Update then moves the size by Time.deltaTime per second
 * toward the bound that the flag b points at, and flips the flag when the size reaches that bound.
 */
using UnityEngine;

public class AimTorusProjector : MonoBehaviour
{

    public Projector aimTorusProjector;

    private bool b = false;
    private float maxSize;
    private float minSize;
    private float lastSize = 0.0f;

    public void SetSize(float size)
    {
        // A repeated size is ignored, so calling this every frame does not restart the pulse. For
        // example, SetSize(1) gives a range of 1 to 1.2, taking about 0.2 seconds each way.
        if (size != lastSize)
        {
            lastSize = size;

            aimTorusProjector.orthographicSize = size;

            minSize = size;
            maxSize = size + 0.2f;

            b = true;
        }
    }

    void Update()
    {
        if (b)
        {
            if (aimTorusProjector.orthographicSize < maxSize)
            {
                aimTorusProjector.orthographicSize += Time.deltaTime;
            }
            if (aimTorusProjector.orthographicSize >= maxSize)
            {
                b = false;
            }
        }
        else
        {
            if (aimTorusProjector.orthographicSize > minSize)
            {
                aimTorusProjector.orthographicSize -= Time.deltaTime;
            }
            if (aimTorusProjector.orthographicSize <= minSize)
            {
                b = true;
            }
        }
    }
}
