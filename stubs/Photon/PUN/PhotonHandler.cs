// Stand-in for PUN's hidden PhotonHandler: a MonoBehaviour on a DontDestroyOnLoad object that delivers the queued callbacks each frame.
internal class PhotonHandler : UnityEngine.MonoBehaviour
{
    private void Update()
    {
        PhotonNetwork.DispatchQueue();
    }
}
