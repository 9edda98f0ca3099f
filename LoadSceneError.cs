/*
 * Treats a scene load that isn't confirmed within fifteen seconds as failed. Unless
 * LoadSceneSuccess cancels the timer first, Error records the current Photon room and leaves it
 * through gameManager.
 */
using UnityEngine;

public class LoadSceneError : MonoBehaviour
{
    public GameManager gameManager;

    private void Awake()
    {
        Invoke("Error", 15f);
    }

    private void Error()
    {
        if (PhotonNetwork.room != null)
        {
            // Entries of the form "roomName/time" are joined by '|' in the ErrorRooms preference;
            // the first entry gets no leading separator.
            PlayerPrefs.SetString("ErrorRooms", PlayerPrefs.GetString("ErrorRooms", string.Empty) == string.Empty ? PhotonNetwork.room.Name + "/" + GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm") :
                    PlayerPrefs.GetString("ErrorRooms", string.Empty)+ "|" + PhotonNetwork.room.Name + "/" + GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm"));
            gameManager.ForceLeaveRoom();
        }
    }

    public void LoadSceneSuccess()
    {
        CancelInvoke("Error");
    }
}
