/*
 * Picks a random ground point for spawning cars near a tracked camera object. Active polls once a
 * second until an object tagged GameCamera exists, then stores its transform and stops polling.
 * The FindInstantiatePoint coroutine samples points around a target and rejects any outside the
 * configured X/Z rectangle or not over an accepted ground tag. It writes the accepted ground hit
 * into instantiatePoint. Reset cancels the repeating InstantiateCar call and sets isFrist back to
 * true.
 */
using System.Collections;
using UnityEngine;
public class CarCreater : MonoBehaviour
{
    Transform player;
    [SerializeField]
    GameObject[] cars;
    RaycastHit rayHit;
    [SerializeField]
    LayerMask layer;
    Vector3 instantiatePoint;  //實際出現座標點
    [SerializeField]
    Vector2 instantiateRangeX = new Vector2(100, 2900);
    [SerializeField]
    Vector2 instantiateRangeZ = new Vector2(100, 2900);
    bool isFrist = true;

    public void Active()
    {
        InvokeRepeating("FindPlayer", 1f, 1f);
    }
    public void Reset()
    {
        CancelInvoke("InstantiateCar");
        isFrist = true;
    }
    void FindPlayer()
    {
        GameObject newPlayer;
        newPlayer = GameObject.FindWithTag("GameCamera");
        if (newPlayer != null)
        {
            player = newPlayer.transform;
            CancelInvoke("FindPlayer");
        }
    }
    /// <summary>
    /// Tests one candidate per frame and keeps trying on later frames while none passes, so
    /// instantiatePoint holds the result only once the coroutine has ended.
    /// </summary>
    IEnumerator FindInstantiatePoint(Transform target, int range)
    {
        Vector3 randomPosition = Vector3.zero;
        bool finish = false;

        #region 找出生點
        while (!finish)
        {
            randomPosition = MyRandom.SpheresSideRandomPoint2D(range) + target.position;
            if (!IsOutRange(randomPosition))
            {
                // Starts the casts from height 100, so the 110-unit casts below reach down to
                // about y = -10.
                randomPosition.y = 100f;

                if (Physics.SphereCast(randomPosition, 10f, Vector3.down, out rayHit, 110f, layer))//是否貼到地板
                {
                    switch (rayHit.collider.tag)
                    {
                        case "Lawn": break;
                        case "Desert": break;
                        case "Mountain": break;
                        case "Road": break;
                        case "Sandbeach": break;
                        // Any other ground tag jumps straight to the yield, and a new point is
                        // sampled on the next frame.
                        default: goto EndLine;
                    }
                    #region 去除怪異的貼地點
                    // The thin ray must also hit, and its hit point, not the sphere's, becomes the
                    // spawn point.
                    if (Physics.Raycast(randomPosition, Vector3.down, out rayHit, 110, layer))
                    {
                        randomPosition = rayHit.point;
                        finish = true;
                    }
                    #endregion
                }
            }
            EndLine:
            yield return null;
        }
        instantiatePoint = randomPosition;
        #endregion
    }
    bool IsOutRange(Vector3 position)
    {
        if(position.x < instantiateRangeX.x || position.x > instantiateRangeX.y)
        {
            return true;
        }
        if(position.z < instantiateRangeZ.x || position.z > instantiateRangeZ.y)
        {
            return true;
        }
        return false;
    }
}
