/*
 * Shows on screen the Photon network time captured in Awake beside the current one, along with the
 * tagged GameSyncTimer's total passed time, so the clocks can be compared.
 */
using UnityEngine;

public class DebugTime : Photon.PunBehaviour
{
    GameSyncTimer gameSyncTimer;
    string fristTime;
    string fristTime2;
    string fristTime3;

    int getCount;

    void Awake()
    {
        // If no object carries the GameSyncTimer tag, FindWithTag returns null and this line
        // throws.
        gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
        fristTime = PhotonNetwork.time.ToString();

        fristTime2 = PhotonNetwork.ServerTimestamp.ToString();
        fristTime3 = Time.realtimeSinceStartup.ToString();
    }

    private void OnGUI()
    {
        GUILayout.Label("第一次获取的PhotonNetword.time: " + fristTime);
        GUILayout.Label("现在的PhotonNetword.time: " + PhotonNetwork.time.ToString());
        GUILayout.Label("gameSyncTimer.totalPassTime: " + gameSyncTimer.totalPassTime.ToString());
    }

    void FetchTime()
    {
        // Post-increment, so the first fetch logs 0.
        Debug.Log("获取时间搓 : " + getCount++);
        PhotonNetwork.FetchServerTimestamp();
    }
}
