/*
 * Switches the minimap between its small and large views by turning camera2 and
 * miniMapTextureRoot2 on or off, with a short guard against reopening right after closing. It also
 * builds marker objects for humans from three prefabs, each placed under this object and set up
 * through its MiniMap_Sign component.
 */
using UnityEngine;

public class MiniMapSystem : MonoBehaviour
{
    Transform gameCamera;

    [SerializeField] GameObject camera1;
    [SerializeField] GameObject camera2;

    [SerializeField] GameObject miniMapTextureRoot1;
    [SerializeField] GameObject miniMapTextureRoot2;

    [SerializeField] GameObject miniMap_Sign_Player_Prefab;
    [SerializeField] GameObject miniMap_Sign_Teammate_Prefab;
    [SerializeField] GameObject miniMap_Sign_MyArmyGroup_Prefab;

    [SerializeField] UILabel x_UILabel;
    [SerializeField] UILabel y_UILabel;

    void Start()
    {
        // Needs an object tagged GameCamera in the scene when Start runs.
        gameCamera = GameObject.FindWithTag("GameCamera").transform;
    }


    /// <summary>
    /// Starts at -99, so the first OpenMiniMap_2 call passes the 0.5 second guard even at time 0.
    /// </summary>
    float lastOpenMiniMap_1Time= -99;

    public GameObject GetPlayerSign(Human human)
    {
        // The prefab must carry a MiniMap_Sign component, or the Initialized call fails; the other
        // two sign methods have the same rule.
        GameObject result = Instantiate(miniMap_Sign_Player_Prefab);
        result.transform.parent = transform;
        result.GetComponent<MiniMap_Sign>().Initialized(human);
        return result;
    }

    public GameObject GetTeammateSign(Human human)
    {
        GameObject result = Instantiate(miniMap_Sign_Teammate_Prefab);
        result.transform.parent = transform;
        result.GetComponent<MiniMap_Sign>().Initialized(human);
        return result;
    }

    public GameObject GetMyArmyGroupSign(Human human)
    {
        GameObject result = Instantiate(miniMap_Sign_MyArmyGroup_Prefab);
        result.transform.parent = transform;
        result.GetComponent<MiniMap_Sign>().Initialized(human);
        return result;
    }

    /// <summary>
    /// Closes the large minimap and records the time for the reopen guard in OpenMiniMap_2.
    /// </summary>
    public void OpenMiniMap_1()
    {
        camera2.SetActive(false);
        miniMapTextureRoot2.SetActive(false);
        lastOpenMiniMap_1Time = Time.time;
    }
    public void OpenMiniMap_2()
    {

        // The large map cannot reopen within 0.5 seconds of closing, so a tap that closes it does
        // not open it again right away.
        if (Time.time - lastOpenMiniMap_1Time > 0.5f)
        {
            camera2.SetActive(true);
            miniMapTextureRoot2.SetActive(true);
        }
    }
}
