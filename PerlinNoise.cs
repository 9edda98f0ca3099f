/*
 * Bobs the object up and down each frame around flyHeight, leaving x and z alone.
 */
using UnityEngine;

public class PerlinNoise : MonoBehaviour 

{
    public float heightScale = 1.0f;
    
    public float xScale = 1.0f;

    public float flyHeight;

    public bool reverse;

    void Update ()
    {
        UpDown();
    }

    void UpDown()
    {
        // Perlin output is roughly 0 to 1, so y stays near flyHeight plus 0 to heightScale;
        // reverse uses 1 - noise, e.g. heightScale 2 and sample 0.3 give 0.6, reversed 0.4.
        float noise = heightScale * Mathf.PerlinNoise(Time.time * xScale, 0.0f);

        if(reverse)
        {
            noise = 1 - noise;
        }

        Vector3 pos = transform.position;

        pos.y = flyHeight + noise;

        transform.position = pos;
    }
}
