/*
 * Lets the player place, move or remove their own marker by tapping the enlarged minimap, and
 * mirrors teammates' markers over Photon. Update raycasts each new touch; a hit on the minimap
 * collider is converted to world X and Z, and any other tap calls OpenMiniMap_1. The local marker
 * changes at once, while DelayDo sends the state to others one second after the last tap. Sign and
 * HideSign serve as both local calls and RPCs, filter by team, and keep one marker per playerID.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSignSystem : Photon.PunBehaviour
{
    RaycastHit rayhit;

    [SerializeField] MiniMapSystem miniMapSystem;
    [SerializeField] GameObject miniMapTextureRoot2;
    [SerializeField] TeammateManager teammateManager;
    [SerializeField] ChatSystem chatSystem;

    /// <summary>
    /// World position of the last accepted tap, updated on every accepted tap whether it placed or
    /// removed the marker.
    /// </summary>
    Vector3 lastSignPoint;
    bool isSign;//是否要標記

    [SerializeField] Camera nguiCamera;
    [SerializeField] Camera miniMap_Camera_2;

    [SerializeField] MiniMap_Sign miniMap_Sign_Prefab;

    Vector3 signPos;

    List<MiniMap_Sign> miniMap_Signs = new List<MiniMap_Sign>();

    /// <summary>
    /// Together with the 4000 factor, converts the rotated minimap offset into world units.
    /// </summary>
    [SerializeField]float sizeRate = 0.81f;
    float lastSignTime = -99f;
    void Update()
    {

        if (miniMapTextureRoot2.activeSelf)
        {
            // Only touches in their Began phase count, so holding a finger down does not repeat
            // the action.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    
                    Ray ray = nguiCamera.ScreenPointToRay(Input.GetTouch(i).position);
                    
                    if (Physics.Raycast(ray, out rayhit, 1000))
                    {
                        // Only the collider named MiniMapTexture counts as the map. A hit on
                        // anything else, or no hit within 1000 units, falls through to
                        // OpenMiniMap_1.
                        if(rayhit.collider.name == "MiniMapTexture")
                        {
                            
                            Vector3 result = new Vector3();
                            
                            result = rayhit.point;
                            
                            // The hit's height on the map plane becomes the Z offset, moved down
                            // by 1000. That offset is rotated by -45 degrees and scaled. For
                            // example, a rotated X of 0.1 with sizeRate 0.81 becomes 0.1 × 0.81 ×
                            // 4000 = 324 units from the second minimap camera's X.
                            result.z = rayhit.point.y - 1000;
                            result.y = 0;
                            
                            result = GameCommonlyMethod.DirectionRotate(result, -45f);
                            result.x = result.x * sizeRate * 4000f + miniMap_Camera_2.transform.position.x;
                            result.z = result.z * sizeRate * 4000f + miniMap_Camera_2.transform.position.z;

                            // Points more than 50 units outside the 0 to 4000 square are ignored,
                            // leaving the marker state and lastSignPoint unchanged.
                            if (result.x > -50f && result.x < 4050f && result.z > -50f && result.z < 4050f)
                            {
                                if (isSign)
                                {
                                    // A tap within 200 units of the previous accepted tap removes
                                    // the shown marker. Squared distances are compared, so the
                                    // limit is 40000.
                                    if((lastSignPoint - result).sqrMagnitude < 200 * 200)
                                    {
                                        isSign = false;
                                        HideSign(PlayerInformation.MyTeamID, PlayerInformation.GetPlayerNetworkID());
                                        // Restarting the one-second timer on every tap means rapid
                                        // taps send only the final state to other players.
                                        CancelInvoke("DelayDo");
                                        Invoke("DelayDo", 1f);
                                    }
                                    else
                                    {
                                        isSign = true;
                                        signPos = result;
                                        Sign(PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID, PlayerInformation.GetPlayerNetworkID(), signPos);
                                        CancelInvoke("DelayDo");
                                        Invoke("DelayDo", 1f);
                                    }
                                }
                                else
                                {
                                    isSign = true;
                                    signPos = result;
                                    Sign(PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID, PlayerInformation.GetPlayerNetworkID(), signPos);
                                    CancelInvoke("DelayDo");
                                    Invoke("DelayDo", 1f);
                                }
                                
                                lastSignPoint = result;

                            }
                        }
                        else
                        {
                            miniMapSystem.OpenMiniMap_1();
                        }
                    }
                    else
                    {
                        
                        miniMapSystem.OpenMiniMap_1();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sends the current state to other players. The army group sent is "-1", not the local group
    /// used in the local Sign call.
    /// </summary>
    void DelayDo()
    {
        if (isSign)
        {
            photonView.RPC("Sign", PhotonTargets.Others, PlayerInformation.MyTeamID, "-1", PlayerInformation.GetPlayerNetworkID(), signPos);
        }
        else
        {
            photonView.RPC("HideSign", PhotonTargets.Others, PlayerInformation.MyTeamID, PlayerInformation.GetPlayerNetworkID());
        }
    }

    /// <summary>
    /// Acts only for the local player's team. An existing marker for playerID is moved and
    /// reactivated; otherwise one is created at the position with the player's signColor. Every
    /// call, local or remote, also posts a public chat line in that player's name.
    /// </summary>
    [PunRPC]
    public void Sign(string teamID, string armyGroupID, string playerID, Vector3 position)
    {
        if(teamID == PlayerInformation.MyTeamID)
        {
            int signIndex = HasSame(playerID);
            if (signIndex != -1)//having same playerID
            {
                miniMap_Signs[signIndex].transform.position = position;
                if (!miniMap_Signs[signIndex].gameObject.activeSelf)
                {
                    miniMap_Signs[signIndex].gameObject.SetActive(true);
                }
            }
            else//not having same playerID
            {
                miniMap_Signs.Add(Instantiate(miniMap_Sign_Prefab, position, Quaternion.identity));
                miniMap_Signs[miniMap_Signs.Count - 1].SetColor(teammateManager.FindHumanIdNameColorByID(playerID).signColor);
                miniMap_Signs[miniMap_Signs.Count - 1].playerID = playerID;
            }
            chatSystem.AddMessage_Public(teammateManager.FindHumanIdNameColorByID(playerID).name, playerID, teamID, armyGroupID, Localization.Get("I made a mark on the map!"));
        }

    }
    /// <summary>
    /// Linear search that returns the index of the first marker owned by playerID, or -1 when there
    /// is none.
    /// </summary>
    int HasSame(string playerID)
    {
        for (int i = 0; i < miniMap_Signs.Count; i++)
        {
            if (miniMap_Signs[i].playerID == playerID)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Deactivates the marker instead of destroying it, so a later Sign from the same player finds
    /// it through HasSame and reuses it.
    /// </summary>
    [PunRPC]
    void HideSign(string teamID, string playerID)
    {
        if (teamID == PlayerInformation.MyTeamID)
        {
            for (int i = 0; i < miniMap_Signs.Count; i++)
            {
                if (miniMap_Signs[i].playerID == playerID)
                {
                    miniMap_Signs[i].gameObject.SetActive(false);
                }
            }
        }
    }

}
