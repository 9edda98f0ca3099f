/*
 * Switches the scene among four lighting presets and tints related minimap, cloud and water
 * visuals to match. RandomAmbientlLight picks one preset with equal odds. Each preset deactivates
 * every object in ambientlLights, activates one by index, sets RenderSettings.ambientLight, then
 * recolors whichever optional references are assigned. The presets share one structure and differ
 * only in index and color values, so a new tint target must be added to all four.
 */
using UnityEngine;

public class AmbientSystem : MonoBehaviour {

    //0morning,1noon,2sunSet,3sunNight
    [SerializeField]
    GameObject[] ambientlLights;

    /// <summary>
    /// Minimap sprites that receive the same tint as hdMiniMap in every preset.
    /// </summary>
    [SerializeField]
    SpriteRenderer[] hdMiniMap_Aireplanes;

    [SerializeField]
    SpriteRenderer[] hdMiniMap;

    [SerializeField]
    CloudSystem cloudSystem_Aireplane;

    [SerializeField]
    SpriteRenderer cloud_Aireplane;

    [SerializeField]
    Camera miniMap1_Camera;

    [SerializeField]
    Camera miniMap2_Camera;

    /// <summary>
    /// Material assets are recolored directly, so each change reaches every renderer that shares
    /// them.
    /// </summary>
    [SerializeField]
    Material water_miniMap;

    [SerializeField]
    Material water1_Real;

    [SerializeField]
    Material water2_Real;
    
    public void RandomAmbientlLight()
    {
        // Integer Random.Range excludes 100, so each 25-value band is equally likely: 0 to 24
        // sunset, 25 to 49 morning, 50 to 74 noon, 75 to 99 night.
        int random = Random.Range(0, 100);
        if (random < 25)
        {
            Sunset();
        }
        else if(random < 50)
        {
            Morning();
        }
        else if(random < 75)
        {
            Noon();
        }
        else
        {
            Night();
        }
    }

    void CloseAll()
    {
        // Turning everything off first leaves only the preset's chosen light object active.
        for(int i = 0; i < ambientlLights.Length; i++)
        {
            ambientlLights[i].SetActive(false);
        }
    }

    public void Morning()
    {
        CloseAll();
        // Presets index 0 through 3 without a length check, so ambientlLights needs at least four
        // entries.
        ambientlLights[0].SetActive(true);
        // Morning, Noon and Sunset share this gray ambient color; only Night uses another.
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);

        // Null and length checks let a scene leave these arrays unset.
        if(hdMiniMap_Aireplanes != null && hdMiniMap_Aireplanes.Length > 0)
        {
            for(int i = 0; i < hdMiniMap_Aireplanes.Length; i++)
            {
                hdMiniMap_Aireplanes[i].color = new Color(1f, 1f, 1f);
            }
        }

        if (hdMiniMap != null && hdMiniMap.Length > 0)
        {
            for (int i = 0; i < hdMiniMap.Length; i++)
            {
                hdMiniMap[i].color = new Color(1f, 1f, 1f);
            }
        }

        // Unity's object-to-bool check skips references that are unassigned or destroyed.
        if(cloudSystem_Aireplane)
        {
            cloudSystem_Aireplane.cloudColor = new Color(1f, 1f, 1f);
        }

        if(cloud_Aireplane)
        {
            cloud_Aireplane.color = new Color(1f, 1f, 1f);
        }

        if(miniMap1_Camera)
        {
            // Both minimap cameras receive the same background color within each preset.
            miniMap1_Camera.backgroundColor = new Color(0.03137255f, 0.4745098f, 0.8666667f);
        }

        if (miniMap2_Camera)
        {
            miniMap2_Camera.backgroundColor = new Color(0.03137255f, 0.4745098f, 0.8666667f);
        }

        if(water_miniMap)
        {
            water_miniMap.color = new Color(0.2f, 0.6509804f, 0.8392157f);
        }

        if(water1_Real)
        {
            water1_Real.color = new Color(0.1882353f, 0.65882355f, 0.8f);
        }

        if (water2_Real)
        {
            water2_Real.color = new Color(0.1882353f, 0.65882355f, 0.8f);
        }
    }

    public void Noon()
    {
        CloseAll();
        ambientlLights[1].SetActive(true);
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);

        if (hdMiniMap_Aireplanes != null && hdMiniMap_Aireplanes.Length > 0)
        {
            for (int i = 0; i < hdMiniMap_Aireplanes.Length; i++)
            {
                hdMiniMap_Aireplanes[i].color = new Color(1f, 1f, 1f);
            }
        }

        if (hdMiniMap != null && hdMiniMap.Length > 0)
        {
            for (int i = 0; i < hdMiniMap.Length; i++)
            {
                hdMiniMap[i].color = new Color(1f, 1f, 1f);
            }
        }

        if (cloudSystem_Aireplane)
        {
            cloudSystem_Aireplane.cloudColor = new Color(1f, 1f, 1f);
        }

        if (cloud_Aireplane)
        {
            cloud_Aireplane.color = new Color(1f, 1f, 1f);
        }

        if (miniMap1_Camera)
        {
            miniMap1_Camera.backgroundColor = new Color(0.03137255f, 0.4745098f, 0.8666667f);
        }

        if (miniMap2_Camera)
        {
            miniMap2_Camera.backgroundColor = new Color(0.03137255f, 0.4745098f, 0.8666667f);
        }

        // Noon matches Morning everywhere except the light index and the three water colors.
        if (water_miniMap)
        {
            water_miniMap.color = new Color(0.13333334f, 0.57254905f, 0.7058824f);
        }

        if (water1_Real)
        {
            water1_Real.color = new Color(0.18039216f, 0.6745098f, 0.8235294f);
        }

        if (water2_Real)
        {
            water2_Real.color = new Color(0.18039216f, 0.6745098f, 0.8235294f);
        }
    }

    public void Sunset()
    {
        CloseAll();
        ambientlLights[2].SetActive(true);
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);

        if (hdMiniMap_Aireplanes != null && hdMiniMap_Aireplanes.Length > 0)
        {
            for (int i = 0; i < hdMiniMap_Aireplanes.Length; i++)
            {
                // Sunset tints minimap sprites with one color and clouds with another, unlike
                // Morning and Noon, which leave both white.
                hdMiniMap_Aireplanes[i].color = new Color(0.83137256f, 0.61960787f, 0.29411766f);
            }
        }

        if (hdMiniMap != null && hdMiniMap.Length > 0)
        {
            for (int i = 0; i < hdMiniMap.Length; i++)
            {
                hdMiniMap[i].color = new Color(0.83137256f, 0.61960787f, 0.29411766f);
            }
        }

        if (cloudSystem_Aireplane)
        {
            cloudSystem_Aireplane.cloudColor = new Color(1f, 0.83137256f, 0.57254905f);
        }

        if (cloud_Aireplane)
        {
            cloud_Aireplane.color = new Color(1f, 0.83137256f, 0.57254905f);
        }

        if (miniMap1_Camera)
        {
            miniMap1_Camera.backgroundColor = new Color(0.019607844f, 0.29411766f, 0.25490198f);
        }

        if (miniMap2_Camera)
        {
            miniMap2_Camera.backgroundColor = new Color(0.019607844f, 0.29411766f, 0.25490198f);
        }

        if (water_miniMap)
        {
            water_miniMap.color = new Color(0.18431373f, 0.5294118f, 0.5058824f);
        }

        // Sunset and Night set the same real-water color.
        if (water1_Real)
        {
            water1_Real.color = new Color(0.19215687f, 0.6666667f, 0.8156863f);
        }

        if (water2_Real)
        {
            water2_Real.color = new Color(0.19215687f, 0.6666667f, 0.8156863f);
        }
    }

    public void Night()
    {
        CloseAll();
        ambientlLights[3].SetActive(true);
        // The only preset that changes the ambient color.
        RenderSettings.ambientLight = new Color(0.2274f, 0.3921f, 1f);

        if (hdMiniMap_Aireplanes != null && hdMiniMap_Aireplanes.Length > 0)
        {
            for (int i = 0; i < hdMiniMap_Aireplanes.Length; i++)
            {
                // Night gives minimap sprites and clouds one shared tint.
                hdMiniMap_Aireplanes[i].color = new Color(0.59607846f, 0.68235296f, 1f);
            }
        }

        if (hdMiniMap != null && hdMiniMap.Length > 0)
        {
            for (int i = 0; i < hdMiniMap.Length; i++)
            {
                hdMiniMap[i].color = new Color(0.59607846f, 0.68235296f, 1f);
            }
        }

        if (cloudSystem_Aireplane)
        {
            cloudSystem_Aireplane.cloudColor = new Color(0.59607846f, 0.68235296f, 1f);
        }

        if (cloud_Aireplane)
        {
            cloud_Aireplane.color = new Color(0.59607846f, 0.68235296f, 1f);
        }

        if (miniMap1_Camera)
        {
            miniMap1_Camera.backgroundColor = new Color(0.015686275f, 0.3254902f, 0.8627451f);
        }

        if (miniMap2_Camera)
        {
            miniMap2_Camera.backgroundColor = new Color(0.015686275f, 0.3254902f, 0.8627451f);
        }

        if (water_miniMap)
        {
            water_miniMap.color = new Color(0.25882354f, 0.5058824f, 0.52156866f);
        }

        if (water1_Real)
        {
            water1_Real.color = new Color(0.19215687f, 0.6666667f, 0.8156863f);
        }

        if (water2_Real)
        {
            water2_Real.color = new Color(0.19215687f, 0.6666667f, 0.8156863f);
        }
    }
}
