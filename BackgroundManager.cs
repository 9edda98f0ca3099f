/*
 * When the application pauses, hands the master client role to the next player and flushes queued
 * network messages. In team, capture and battlefield play it also turns off the local Human's
 * self-judged damage and notes the time. Update turns that damage back on in the next frame it
 * runs.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    private Human myHuman;

    private float enterBackgroundTime;
    private bool inBackground;

    public void LoginMyHuman(Human _myHuman)
    {
        myHuman = _myHuman;
    }

    void OnApplicationPause()
    {
        if (PhotonNetwork.isMasterClient)
        {
            // Passes hosting on so the room keeps a master while this client is suspended.
            PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());
        }

        if (GameManager.gameState == GameState.Playing)
        {
            if(GameManager.gameMode == GameMode.TeamMode || GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                if (myHuman != null)
                {
                    inBackground = true;
                    myHuman.SetSelfJudgmentDamage(false);
                    enterBackgroundTime = Time.realtimeSinceStartup;
                }
            }
        }

        // Sends queued messages now instead of waiting for the next network update.
        PhotonNetwork.SendOutgoingCommands();
    }

    void Update()
    {
        if (inBackground == true)
        {
            inBackground = false;

            if (myHuman != null)
            {
                float enterBackgroundSpaceTime = Time.realtimeSinceStartup - enterBackgroundTime;
                myHuman.SetSelfJudgmentDamage(true);
            }
        }
    }
}
