// Stand-in for Photon Voice's PhotonVoiceRecorder: holds whether it transmits; records nothing.
public class PhotonVoiceRecorder : UnityEngine.MonoBehaviour
{
    public bool Transmit { get; set; }
}
