/*
 * Places scenery props on terrain by choosing a random point, rejecting it if within 20 units of
 * any tracked prop, then raycasting straight down from height 100 and picking a prefab by the hit
 * collider's tag. Every placed prop's transform goes into one shared list, which enforces the
 * spacing, caps the count and is pruned of props farther than 200 units from the player or camera.
 * PresetPlant only prunes around the camera and then runs its callback; of the two spawning
 * coroutines, one fills up to 10 props around a position and the other tops up to 100 near the
 * player indefinitely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlantAndStoneCreater : MonoBehaviour
{
    [SerializeField] GameObject[] tree_Prefabs;         
    [SerializeField] GameObject[] cactus_Prefabs;
    [SerializeField] GameObject[] stone_Prefabs;

    [SerializeField] GameObject[] lawnBuilding_Prefabs;
    [SerializeField] GameObject[] desertBuilding_Prefabs;
    [SerializeField] GameObject[] sandbeach_Prefab;
    
    [SerializeField] GameCamera gameCamera;

    /// <summary>
    /// Shared by both spawn loops; each raycast overwrites it.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Only colliders on these layers can be hit, and the hit collider's tag then decides the prop
    /// type.
    /// </summary>
    [SerializeField] LayerMask layer;
    /// <summary>
    /// Every spawned prop in spawn order; the spacing checks, count limits and distance pruning all
    /// read this list.
    /// </summary>
    List<Transform> transforms = new List<Transform>();
    
    void Start () 
    {

	}

    /// <summary>
    /// Prunes props more than 200 units from the camera, then invokes callBack synchronously;
    /// position is not read here.
    /// </summary>
    public void PresetPlant(Vector3 position, System.Action callBack)
    {
        CheckDistance_GameCamera();
        callBack();
    }

    /// <summary>
    /// Adds props around position until 10 are tracked, one attempt per frame; callBack runs
    /// immediately, before any prop is placed, and props already in the list count toward the 10.
    /// </summary>
    IEnumerator PresetPlant2(Vector3 position, System.Action callBack)
    {
        // Bounds the loop when points keep landing too close or off-layer; the counter is never
        // reset, so 100 such attempts in total end the coroutine early.
        int maxFailureLoopCount = 100;
        int nowFailureLoopCount = 0;
        callBack();

        while (transforms.Count < 10)
        {
            bool canInstantiate = true;
            bool succee = false;
            Vector3 spawnPoint = position;
            // Integer Random.Range excludes the upper bound, so each offset is -75 to 75
            // inclusive, a 151-unit square centred on position.
            spawnPoint.x += Random.Range(-75, 76);
            spawnPoint.z += Random.Range(-75, 76);
            for (int i = 0; i < transforms.Count; i++)
            {
                // Comparing squared distances avoids a square root; 400 is 20 squared, so props
                // stay at least 20 units apart.
                if((transforms[i].position - spawnPoint).sqrMagnitude < 400f)    //20*20
                {
                    canInstantiate = false;
                    break;
                }
            }

            if(canInstantiate)
            {
                // Casting from y = 100 down for 110 units reaches ground as low as y = -10.
                spawnPoint.y = 100f;
                if (Physics.Raycast(spawnPoint, Vector3.down, out hit, 110, layer))
                {
                    GameObject go;
                    int r = 0;
                    switch(hit.collider.tag)
                    {
                        case "Lawn":
                            // r is 1 to 100: 1 to 10 gives a stone (10%), 11 to 50 a lawn building
                            // (40%), 51 to 100 a tree (50%).
                            r = Random.Range(1, 101);
                            if (r <= 10)
                            {
                                go = Instantiate(stone_Prefabs[Random.Range(0, stone_Prefabs.Length)], hit.point, Quaternion.identity);
                                RandomScale(1f, 1.4f, go);
                            }
                            else if (r > 10 && r <= 50)
                            {
                                // Buildings keep their prefab scale; the other prop kinds get a
                                // random uniform scale.
                                go = Instantiate(lawnBuilding_Prefabs[Random.Range(0, lawnBuilding_Prefabs.Length)], hit.point, Quaternion.identity);                               
                            }

                            else
                            {
                                go = Instantiate(tree_Prefabs[Random.Range(0, tree_Prefabs.Length)], hit.point, Quaternion.identity);
                                RandomScale(1f, 1.5f, go);
                            }
                            RandomAngle(go);
                            transforms.Add(go.transform);
                            succee = true;
                            break;
                        case "Desert":
                            r = Random.Range(1, 101);
                            if (r <= 10)
                            {
                                go = Instantiate(stone_Prefabs[Random.Range(0, stone_Prefabs.Length)], hit.point, Quaternion.identity);
                                RandomScale(1f, 1.4f, go);
                            }
                            else if (r > 10 && r <= 50)
                            {
                                go = Instantiate(desertBuilding_Prefabs[Random.Range(0, desertBuilding_Prefabs.Length)], hit.point, Quaternion.identity);
                            }
                            else
                            {
                                go = Instantiate(cactus_Prefabs[Random.Range(0, cactus_Prefabs.Length)], hit.point, Quaternion.identity);
                                RandomScale(1f, 1.5f, go);
                            }
                            RandomAngle(go);
                            transforms.Add(go.transform);
                            succee = true;
                            break;
                        // Mountain ground always gets a tree, with no roll.
                        case "Mountain":
                            go = Instantiate(tree_Prefabs[Random.Range(0, tree_Prefabs.Length)], hit.point, Quaternion.identity);
                            RandomAngle(go);
                            RandomScale(1f, 1.5f, go);
                            transforms.Add(go.transform);
                            break;

                        case "Sandbeach":
                            go = Instantiate(sandbeach_Prefab[Random.Range(0, sandbeach_Prefab.Length)], hit.point, Quaternion.identity);
                            RandomScale(1f, 1.4f, go);
                            RandomAngle(go);
                            transforms.Add(go.transform);
                            succee = true;
                            break;
                    }
                }
            }
            // Attempts that leave succee false count toward the limit.
            if(!succee)
            {
                nowFailureLoopCount++;
                if(nowFailureLoopCount == maxFailureLoopCount) break;
            }
            // Yielding once per attempt spreads raycasts and instantiation over frames.
            yield return null;
        }
    }

    /// <summary>
    /// Random.Range(1, 5) yields 1 to 4, picking a quarter turn about Y; assigning eulerAngles also
    /// zeroes any X and Z rotation the prefab had.
    /// </summary>
    void RandomAngle(GameObject go)
    {
        switch (Random.Range(1, 5))
        {
            case 1:
                go.transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 2:
                go.transform.eulerAngles = new Vector3(0, 90, 0);
                break;
            case 3:
                go.transform.eulerAngles = new Vector3(0, 180, 0);
                break;
            case 4:
                go.transform.eulerAngles = new Vector3(0, 270, 0);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// The float overload of Random.Range includes both bounds; one value is used on all axes so
    /// proportions are kept, e.g. 1.2 gives scale (1.2, 1.2, 1.2).
    /// </summary>
    void RandomScale(float min, float max, GameObject go)
    {
        float r = Random.Range(min, max);
        go.transform.localScale = new Vector3(r, r, r);
    }
    
    /// <summary>
    /// Keeps placing props near the player forever, one attempt every two frames, while a player
    /// exists and fewer than 100 are tracked.
    /// </summary>
    IEnumerator Create()
    {
        while (true)
        {
            if(gameCamera.player != null && transforms.Count < 100)
            {
                // MyRandom supplies an offset for the bounds 75 and 100, which is added to the
                // player's position.
                Vector3 spawnPoint = MyRandom.BetweenTwoSpheresRandomPoint2D(75f, 100f)
                 + gameCamera.player.position;
                bool canInstantiate = true;

                for (int i = 0; i < transforms.Count; i++)
                {
                    // This loop does not break on the first close prop, but the outcome matches
                    // PresetPlant2: any prop within 20 units rejects the point.
                    if ((transforms[i].position - spawnPoint).sqrMagnitude < 400f)    //20*20
                    {
                        canInstantiate = false;                       
                    }
                }

                if (canInstantiate)
                {
                    spawnPoint.y = 100f;
                    if (Physics.Raycast(spawnPoint, Vector3.down, out hit, 110, layer))
                    {                    
                        GameObject go;
                        int r = 0;
                        // Uses the same tag table and odds as PresetPlant2, but no failure limit
                        // applies here.
                        switch (hit.collider.tag)
                        {
                            case "Lawn":
                                r = Random.Range(1, 101);
                                if (r <= 10)
                                {
                                    go = Instantiate(stone_Prefabs[Random.Range(0, stone_Prefabs.Length)], hit.point, Quaternion.identity);
                                    RandomScale(1f, 1.4f, go);
                                }
                                else if (r > 10 && r <= 50)
                                {
                                    go = Instantiate(lawnBuilding_Prefabs[Random.Range(0, lawnBuilding_Prefabs.Length)], hit.point, Quaternion.identity);
                                }
                                else
                                {
                                    go = Instantiate(tree_Prefabs[Random.Range(0, tree_Prefabs.Length)], hit.point, Quaternion.identity);
                                    RandomScale(1f, 1.5f, go);
                                }
                                RandomAngle(go);
                                transforms.Add(go.transform);
                                break;
                            case "Desert":
                                r = Random.Range(1, 101);
                                if (r <= 10)
                                {
                                    go = Instantiate(stone_Prefabs[Random.Range(0, stone_Prefabs.Length)], hit.point, Quaternion.identity);
                                    RandomScale(1f, 1.4f, go);
                                }
                                else if (r > 10 && r <= 50)
                                {
                                    go = Instantiate(desertBuilding_Prefabs[Random.Range(0, desertBuilding_Prefabs.Length)], hit.point, Quaternion.identity);
                                }
                                else
                                {
                                    go = Instantiate(cactus_Prefabs[Random.Range(0, cactus_Prefabs.Length)], hit.point, Quaternion.identity);
                                    RandomScale(1f, 1.5f, go);
                                }
                                RandomAngle(go);
                                transforms.Add(go.transform);
                                break;
                            case "Mountain":
                                go = Instantiate(tree_Prefabs[Random.Range(0, tree_Prefabs.Length)], hit.point, Quaternion.identity);
                                RandomAngle(go);
                                RandomScale(1f, 1.5f, go);
                                transforms.Add(go.transform);
                                break;
                            case "Sandbeach":
                                go = Instantiate(sandbeach_Prefab[Random.Range(0, sandbeach_Prefab.Length)], hit.point, Quaternion.identity);
                                RandomScale(1f, 1.4f, go);
                                RandomAngle(go);
                                transforms.Add(go.transform);
                                break;
                        }

                    }
                }
            }
            // Two yields make each attempt wait two frames.
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Destroys and forgets props more than 200 units (40000 is 200 squared) from the player; does
    /// nothing when there is no player.
    /// </summary>
    void CheckDistance()
    {
        if (gameCamera.player != null)
        {
            // Iterating backwards lets RemoveAt shrink the list without skipping the next element.
            for (int i = transforms.Count - 1; i >= 0; i--)
            {
                if ((transforms[i].position - gameCamera.player.position).sqrMagnitude > 40000f)
                {
                    Destroy(transforms[i].gameObject);
                    transforms.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Same pruning as CheckDistance, measured from the camera's own transform, so it does not need
    /// a player.
    /// </summary>
    void CheckDistance_GameCamera()
    {
        for (int i = transforms.Count - 1; i >= 0; i--)
        {
            if ((transforms[i].position - gameCamera.transform.position).sqrMagnitude > 40000f)
            {
                Destroy(transforms[i].gameObject);
                transforms.RemoveAt(i);
            }
        }
    }
}
