/*
 * Animates an explosion preview at fixed rates per second with no end point: a circle's uniform
 * scale grows from zero while a bomb falls from a local height of 12.7.
 */
using UnityEngine;

public class BombExplosionArea : MonoBehaviour
{

    public Transform circular;
    public Transform bomb;

    float startTime;
    float circularSpeed;
    float bombSpeed;

    float nowCircularSize;
    Vector3 nowBombPosition = new Vector3(0, 12.7f, 0);

    void Start()
    {
        // At these rates the bomb falls 12.7 units in 1.5 seconds (12.7 / 8.467). At that moment
        // the circle's scale reaches 1.0 (1.5 × 0.667), so the bomb lands as the circle reaches
        // full size.
        circularSpeed = 50f / 75f;
        bombSpeed = 635f / 75f;
    }

    // Update is called once per frame
    void Update()
    {
        nowCircularSize += Time.deltaTime * circularSpeed;
        circular.localScale = new Vector3(nowCircularSize, nowCircularSize, nowCircularSize);

        nowBombPosition.y -= Time.deltaTime * bombSpeed;
        bomb.localPosition = nowBombPosition;
    }
}
