/*
 * Picks the helicopter spawn point for the local player's army group, Blue or Red; any other group
 * gets null.
 */
using UnityEngine;

public class RespawnSystem_BattlefieldMode : MonoBehaviour {

    public Transform helicopter_RespawnPoint_Blue;
    public Transform helicopter_RespawnPoint_Red;
    
    public Transform Respawn() {

        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            return helicopter_RespawnPoint_Blue;
        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            return helicopter_RespawnPoint_Red;
        }
        return null;
    }
}
