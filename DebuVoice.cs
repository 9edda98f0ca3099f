/*
 * Once a second, after a one-second delay, logs the Photon Voice client's global audio group, its
 * connection and ready flags and its state, then its cloud region.
 */
using UnityEngine;

public class DebuVoice : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("DB", 1, 1);
    }

    void DB()
    {
        Debug.Log("GlobalAudioGroup:" + PhotonVoiceNetwork.Client.GlobalAudioGroup + "   是否连接Voice:" + PhotonVoiceNetwork.Client.IsConnected + "   Voice是否Ready:" + PhotonVoiceNetwork.Client.IsConnectedAndReady + "   Voice State:" + PhotonVoiceNetwork.Client.State);
        Debug.Log(PhotonVoiceNetwork.Client.CloudRegion);
    }
}
