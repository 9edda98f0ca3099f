/*
 * Once a second, after a one-second delay, logs the current Photon room's visible and open flags
 * while connected.
 */
using UnityEngine;

public class BebugRoom : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("RoomStatus", 1, 1);
    }

    void RoomStatus()
    {
        if (PhotonNetwork.connected && PhotonNetwork.room != null)
        {
            Debug.Log("房间可视：" + PhotonNetwork.room.IsVisible + "  房间打开：" + PhotonNetwork.room.IsOpen);
        }
    }
}
