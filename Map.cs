/*
 * Streams one map chunk's prefabs in and out according to the game camera's distance.
 * CheckDistance runs on a self-rescheduling Invoke timer. Within the range for the current
 * CameraMode it shows the chunk and starts a one-time build; farther away it hides the chunk. The
 * build is a coroutine over prefabInstantiaInfos, optionally yielding one frame per prefab. Clones
 * not on its name list are deactivated and tracked in gocList, and isInstantiating blocks Hide
 * while the build runs. The ResetCheckDistanceTime overloads trigger a build, can call Show on the
 * tracked objects, and restart the timer.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Map : MonoBehaviour
{
    /// <summary>
    /// Mirrors whether this component last activated or deactivated its GameObject. It starts true
    /// on the assumption that the object begins active, and Show and Hide act only when it
    /// disagrees, which skips redundant SetActive calls.
    /// </summary>
    bool isShow = true;

    public GameCamera gameCamera;
    /// <summary>
    /// Each entry gives the prefab to clone, the object it is parented under, and the local
    /// position, Euler angles and scale applied after parenting.
    /// </summary>
    public PrefabInstantiaInfo[] prefabInstantiaInfos;
    /// <summary>
    /// Set to true the moment a build starts and never cleared in this class, so each chunk builds
    /// its prefabs at most once.
    /// </summary>
    public bool wasInstantiated;
    /// <summary>
    /// True while a build coroutine runs. Hide refuses to deactivate the object then, because
    /// deactivating a GameObject stops its coroutines and would leave a half-built chunk already
    /// marked as built.
    /// </summary>
    bool isInstantiating;

    /// <summary>
    /// Last requested build mode; when true the build creates one prefab per frame instead of all
    /// at once.
    /// </summary>
    bool instantiateOneByOne;

    /// <summary>
    /// Deactivated clones carrying a GameObjectCheck, collected during the build so ResetGOCList
    /// can call Show on each of them later.
    /// </summary>
    List<GameObjectCheck> gocList = new List<GameObjectCheck>();

    public void Show()
    {
        if (!isShow)
        {
            isShow = true;
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        if (!isInstantiating && isShow)
        {
            isShow = false;
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        if (gameCamera == null)
        {
            gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
        }
        // The first check waits a random 0.01 to 6.01 seconds, so many chunks starting together do
        // not all check in the same frame.
        Invoke("CheckDistance", Random.Range(0.01f, 6.01f));
    }

    /// <summary>
    /// Records the build mode and builds if not yet built, showing first when showNow is set. It
    /// optionally calls Show on every tracked object, then cancels any pending check and schedules
    /// a fresh one. CancelInvoke keeps CheckDistance from running on two timers at once.
    /// </summary>
    public void ResetCheckDistanceTime(bool _instantiateOneByOne, bool resetGOCList, bool showNow)
    {
        instantiateOneByOne = _instantiateOneByOne;
        InstantiateObjs(instantiateOneByOne, showNow);
        if (resetGOCList)
        {
            ResetGOCList();
        }
        CancelInvoke("CheckDistance");
        Invoke("CheckDistance", Random.Range(0.01f, 6.01f));
    }

    /// <summary>
    /// Same restart, but it always resets the tracked objects and passes callBack on. With
    /// one-by-one off the build never yields before the callback, so the build and callback finish
    /// inside StartCoroutine and ResetGOCList then sees the full list.
    /// </summary>
    public void ResetCheckDistanceTime(System.Action callBack, bool _instantiateOneByOne, bool showNow)
    {
        instantiateOneByOne = _instantiateOneByOne;
        InstantiateObjs(callBack, instantiateOneByOne, showNow);
        ResetGOCList();
        CancelInvoke("CheckDistance");
        Invoke("CheckDistance", Random.Range(0.01f, 6.01f));
    }

    /// <summary>
    /// Each camera mode picks a range: modes 1 and 2 use 1300 units and mode 3 uses 800. Inside the
    /// range the chunk is shown and built; outside it, it is hidden. Mode 2 also passes showNow,
    /// which calls Show again inside InstantiateObjs.
    /// </summary>
    void CheckDistance()
    {
        float minTime = 1f;
        float maxTime = 2.1f;
        int times = 1;
        float distance = 0;
        switch (gameCamera.CameraMode)
        {
            case 1:
                distance = (gameCamera.transform.position - transform.position).magnitude;
                if (distance < 1300)
                {
                    // Show must run before InstantiateObjs, because that overload starts the build
                    // only when the object is active in the hierarchy.
                    if (!isShow) Show();
                    InstantiateObjs(false, false);
                    
                }
                else
                {
                    if (isShow) Hide();
                }
                break;
            case 2:
                distance = (gameCamera.transform.position - transform.position).magnitude;
                if (distance < 1300)
                {
                    if (!isShow) Show();
                    InstantiateObjs(false, true);
                    
                }
                else
                {
                    if (isShow) Hide();
                    
                }
                break;
            case 3:
                distance = (gameCamera.transform.position - transform.position).magnitude;
                if (distance < 800)
                {
                    if (!isShow) Show();
                    InstantiateObjs(false, false);
                }
                else
                {
                    if (isShow) Hide();
                }
                break;
        }
        // Nearer chunks are checked sooner. At 500 units, times is 1 and maxTime is 1.01, so the
        // next check comes after about one second. At 2000 units, times is 3 and maxTime is 5.01,
        // so it comes after 1 to 5.01 seconds.
        times = Mathf.CeilToInt(distance / 800);
        maxTime = (times - 1) * 2 + 1.01f;
        Invoke("CheckDistance", Random.Range(minTime, maxTime));
    }

    void InstantiateObjs(bool _instantiateOneByOne, bool showNow)
    {
        instantiateOneByOne = _instantiateOneByOne;
        if(showNow)
        {
            Show();
        }
        // wasInstantiated is set before the coroutine starts, so a second call during the build
        // cannot start a duplicate build. An inactive chunk waits until it is shown to build.
        if (!wasInstantiated && gameObject.activeInHierarchy)
        {
            wasInstantiated = true;
            StartCoroutine(InstantiateObjs2(instantiateOneByOne));
        }
    }

    /// <summary>
    /// Unlike the other overload, this one does not check whether the object is active. It calls
    /// callBack at once when the chunk was already built, so callers are not left waiting on a
    /// build that will not run.
    /// </summary>
    void InstantiateObjs(System.Action callBack, bool _instantiateOneByOne, bool showNow)
    {
        instantiateOneByOne = _instantiateOneByOne;
        if (showNow)
        {
            Show();
        }
        if (!wasInstantiated )
        {
            wasInstantiated = true;
            
            StartCoroutine(InstantiateObjs2(callBack, instantiateOneByOne));
        }
        else
        {
            callBack();
        }
    }

    /// <summary>
    /// Clones the entries in array order. Without one-by-one the loop never yields, so the whole
    /// build runs inside StartCoroutine; with it, one prefab is created per frame and the chunk
    /// stays unhideable until the last one.
    /// </summary>
    IEnumerator InstantiateObjs2(bool instantiateOneByOne)
    {
        isInstantiating = true;
        for (int i = 0; i < prefabInstantiaInfos.Length; i++)
        {
            GameObject go = Instantiate(prefabInstantiaInfos[i].prefab);
            // Parenting comes before the local position, rotation and scale are set, so those
            // values are applied relative to the parent.
            go.transform.parent = prefabInstantiaInfos[i].parent.transform;
            go.transform.localPosition = prefabInstantiaInfos[i].localPosition;

            go.transform.localEulerAngles = prefabInstantiaInfos[i].localEulerAngle;
            go.transform.localScale = prefabInstantiaInfos[i].localSize;

            // Unity names a clone after its prefab plus "(Clone)", so this compares prefab names.
            // Clones matching a listed name stay active and untracked. Every other clone is
            // deactivated and must have a GameObjectCheck, whose Initialized result, given the
            // camera, is added to gocList.
            switch (go.name)
            {
                case "terrain_plane_water_01D(Clone)":
                case "mountain_gras_01(Clone)":
                case "mountain_snowfield_01(Clone)":
                case "Env_Canal_Straight 2(Clone)":
                case "Env_Canal_Straight 3(Clone)":
                case "Env_Seawall_Straight(Clone)":
                case "Env_Beach_Straight_Long(Clone)":
                case "Env_Beach_Straight(Clone)":
                case "Env_Beach_Straight1(Clone)":
                case "Env_Beach_Straight2(Clone)":
                case "Env_Beach_Corner1(Clone)":
                case "Env_Beach_Corner2(Clone)":
                case "dam_Env_Water_Tile_02(Clone)":
                case "dam_Env_Water_Tile_03(Clone)":
                case "dam_Env_Water_Tile_04(Clone)":
                case "dam_Env_Water_Tile_06(Clone)":
                case "Env_Seawall_Straight_3(Clone)":
                case "Env_Beach_StraightShape2(Clone)":
                case "River_RootCollider(Clone)":
                case "Desert(Clone)":
                case "Desert(42x44.5)(Clone)":
                case "Desert(112x160)(Clone)":
                case "Desert(201x163)(Clone)":
                case "Desert(184x635)(Clone)":
                case "Desert(241x507)(Clone)":
                case "Desert(283x718)(Clone)":
                case "Desert(315x236)(Clone)":
                case "Desert(405x321)(Clone)":
                case "Desert(405x520)(Clone)":
                case "Desert(716x1000)(Clone)":
                case "Desert(816x1000)(Clone)":
                case "Desert(991x1000)(Clone)":
                case "Desert(995x120)(Clone)":
                case "Desert(1000x520)(Clone)":
                case "Lawn(Clone)":
                case "Lawn(40x80)(Clone)":
                case "Lawn(40x320)(Clone)":
                case "Lawn(80x80)(Clone)":
                case "Lawn(80x480)(Clone)":
                case "Lawn(80x800)(Clone)":
                case "Lawn(80x1000)(Clone)":
                case "Lawn(120x120)(Clone)":
                case "Lawn(120x160)(Clone)":
                case "Lawn(120x440)(Clone)":
                case "Lawn(120x480)(Clone)":
                case "Lawn(160x120)(Clone)":
                case "Lawn(160x280)(Clone)":
                case "Lawn(160x1000)(Clone)":
                case "Lawn(200x280)(Clone)":
                case "Lawn(200x320)(Clone)":
                case "Lawn(200x360)(Clone)":
                case "Lawn(200x400)(Clone)":
                case "Lawn(240x200)(Clone)":
                case "Lawn(294x294)(Clone)":
                case "Lawn(320x40)(Clone)":
                case "Lawn(360x120)(Clone)":
                case "Lawn(400x400)(Clone)":
                case "Lawn(500x750)(Clone)":
                case "Lawn(500x1000)(Clone)":
                case "Lawn(560x320)(Clone)":
                case "Lawn(680x160)(Clone)":
                case "Lawn(760x200)(Clone)":
                case "Lawn(920x40)(Clone)":
                case "Lawn(920x120)(Clone)":
                case "Lawn(920x200)(Clone)":
                case "hu(Clone)":
                case "Env_Water_Tile_02(Clone)":
                case "Env_Water_Tile_01(Clone)":
                    break;
                default:
                    {
                        go.SetActive(false);
                        gocList.Add(go.GetComponent<GameObjectCheck>().Initialized(gameCamera));
                    }
                    break;
            }
            if (instantiateOneByOne)
            {
                yield return null;
            }
        }
        isInstantiating = false;
    }

    /// <summary>
    /// Performs the same build as the overload above, then clears isInstantiating and runs callBack
    /// before the final yield, so the callback fires in the same frame the last clone is made.
    /// </summary>
    IEnumerator InstantiateObjs2(System.Action callBack, bool instantiateOneByOne)
    {
        isInstantiating = true;
        for (int i = 0; i < prefabInstantiaInfos.Length; i++)
        {
            GameObject go = Instantiate(prefabInstantiaInfos[i].prefab);
            go.transform.parent = prefabInstantiaInfos[i].parent.transform;
            go.transform.localPosition = prefabInstantiaInfos[i].localPosition;

            go.transform.localEulerAngles = prefabInstantiaInfos[i].localEulerAngle;
            go.transform.localScale = prefabInstantiaInfos[i].localSize;

            switch(go.name)
            {
                case "terrain_plane_water_01D(Clone)":
                case "mountain_gras_01(Clone)":
                case "mountain_snowfield_01(Clone)":
                case "Env_Canal_Straight 2(Clone)":
                case "Env_Canal_Straight 3(Clone)":
                case "Env_Seawall_Straight(Clone)":
                case "Env_Beach_Straight_Long(Clone)":
                case "Env_Beach_Straight(Clone)":
                case "Env_Beach_Straight1(Clone)":
                case "Env_Beach_Straight2(Clone)":
                case "Env_Beach_Corner1(Clone)":
                case "Env_Beach_Corner2(Clone)":
                case "dam_Env_Water_Tile_02(Clone)":
                case "dam_Env_Water_Tile_03(Clone)":
                case "dam_Env_Water_Tile_04(Clone)":
                case "dam_Env_Water_Tile_06(Clone)":
                case "Env_Seawall_Straight_3(Clone)":
                case "Env_Beach_StraightShape2(Clone)":
                case "River_RootCollider(Clone)":
                case "Desert(Clone)":
                case "Desert(42x44.5)(Clone)":
                case "Desert(112x160)(Clone)":
                case "Desert(201x163)(Clone)":
                case "Desert(184x635)(Clone)":
                case "Desert(241x507)(Clone)":
                case "Desert(283x718)(Clone)":
                case "Desert(315x236)(Clone)":
                case "Desert(405x321)(Clone)":
                case "Desert(405x520)(Clone)":
                case "Desert(716x1000)(Clone)":
                case "Desert(816x1000)(Clone)":
                case "Desert(991x1000)(Clone)":
                case "Desert(995x120)(Clone)":
                case "Desert(1000x520)(Clone)":
                case "Lawn(Clone)":
                case "Lawn(40x80)(Clone)":
                case "Lawn(40x320)(Clone)":
                case "Lawn(80x80)(Clone)":
                case "Lawn(80x480)(Clone)":
                case "Lawn(80x800)(Clone)":
                case "Lawn(80x1000)(Clone)":
                case "Lawn(120x120)(Clone)":
                case "Lawn(120x160)(Clone)":
                case "Lawn(120x440)(Clone)":
                case "Lawn(120x480)(Clone)":
                case "Lawn(160x120)(Clone)":
                case "Lawn(160x280)(Clone)":
                case "Lawn(160x1000)(Clone)":
                case "Lawn(200x280)(Clone)":
                case "Lawn(200x320)(Clone)":
                case "Lawn(200x360)(Clone)":
                case "Lawn(200x400)(Clone)":
                case "Lawn(240x200)(Clone)":
                case "Lawn(294x294)(Clone)":
                case "Lawn(320x40)(Clone)":
                case "Lawn(360x120)(Clone)":
                case "Lawn(400x400)(Clone)":
                case "Lawn(500x750)(Clone)":
                case "Lawn(500x1000)(Clone)":
                case "Lawn(560x320)(Clone)":
                case "Lawn(680x160)(Clone)":
                case "Lawn(760x200)(Clone)":
                case "Lawn(920x40)(Clone)":
                case "Lawn(920x120)(Clone)":
                case "Lawn(920x200)(Clone)":
                case "hu(Clone)":
                case "Env_Water_Tile_02(Clone)":
                case "Env_Water_Tile_01(Clone)":
                    break; 
                default: 
                    {
                        go.SetActive(false);
                        gocList.Add(go.GetComponent<GameObjectCheck>().Initialized(gameCamera));
                    }
                    break;
            }
            if (instantiateOneByOne)
            {
                yield return null;
            }
        }
        isInstantiating = false;
        callBack();

        yield return null;
    }

    /// <summary>
    /// Calls Show on every tracked object. During a one-by-one build, clones not yet created are
    /// not in the list and are not reached.
    /// </summary>
    void ResetGOCList()
    {
        for(int i = 0; i < gocList.Count; i++)
        {
            gocList[i].Show();
        }
    }
}
