/*
 * Each GUI pass, labels the team members' debug list when the player has a team ID, and otherwise
 * labels that there is no team.
 */
using UnityEngine;

public class DebugTeamInfo : MonoBehaviour
{

    void OnGUI()
    {
        if (PlayerInformation.MyTeamID != string.Empty)
        {
            GUILayout.Label("现在队伍人员：" + TeamInfosManager.myTeamInfo.DebugList());
        }
        else
        {
            GUILayout.Label("没有队伍");
        }
    }
}
