// Stand-in for Photon Voice's PhotonVoiceSpeaker: never plays anything.
public class PhotonVoiceSpeaker : UnityEngine.MonoBehaviour
{
    public bool IsPlaying
    {
        get { return false; }
    }
}
