using UnityEngine;
using Photon;

public class DebugNetworkTime : UnityEngine.MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Logs every frame. PhotonNetwork.time is the synced server time in seconds, as a double.
        Debug.Log(PhotonNetwork.time);
    }
}
