/*
 * Shows a public/private toggle only to the master client of a room marked IsCustomRoom, and
 * writes the chosen state to the room's IsPublic custom property through Photon.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class PublicRoomButtons : MonoBehaviour
{
    [SerializeField]
    private UIButtonEffect uiButtonEffect;

    private bool isPublic;

    private float lastTime;

    private void Awake()
    {
        base.gameObject.SetActive(value: false);
        // The visibility check starts after 1 second and repeats every 3 seconds.
        InvokeRepeating("Check", 1f, 3f);
    }

    public void Check()
    {
        // The key is checked before the cast, so rooms without IsCustomRoom simply hide the
        // toggle.
        if (PhotonNetwork.isMasterClient && ((PhotonNetwork.room.CustomProperties.ContainsKey("IsCustomRoom") && (bool)PhotonNetwork.room.CustomProperties["IsCustomRoom"]) ? true : false))
        {
            if (!base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(value: true);
            }
        }
        else if (base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(value: false);
        }
    }

    public void RoomSwitch()
    {
        // Presses within 3 seconds of the last accepted one are ignored.
        if (!(Time.time - lastTime < 3f))
        {
            lastTime = Time.time;
            // isPublic starts false and is tracked locally, so the first accepted press makes the
            // room public.
            if (isPublic)
            {
                PrivateRoom();
                return;
            }
            PublicRoom();
        }
    }

    public void PublicRoom()
    {
        isPublic = true;
        uiButtonEffect.SetButtonState_On();
        // Only the IsPublic key is sent in this Photon Hashtable.
        Hashtable roomProperties = new Hashtable();
        roomProperties.Add("IsPublic", true);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }

    public void PrivateRoom()
    {
        isPublic = false;
        uiButtonEffect.SetButtonState_Off();
        Hashtable roomProperties = new Hashtable();
        roomProperties.Add("IsPublic", false);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }
}
