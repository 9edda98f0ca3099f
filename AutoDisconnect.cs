using UnityEngine;

/// <summary>
/// Singleton that keeps a player found cheating off the network: once Initialized it disconnects
/// Photon and does so again whenever a connection comes back.
/// </summary>
public class AutoDisconnect : MonoBehaviour
{
    private static AutoDisconnect m_Instance;

    public static AutoDisconnect Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject t = new GameObject("AutoDisconnect");
                m_Instance = t.AddComponent<AutoDisconnect>();
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Initialized()
    {
        Disconnect();
        if (!IsInvoking("Disconnect"))
        {
            InvokeRepeating("Disconnect", 1f, 1f);
        }
    }

    private void Disconnect()
    {
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
    }
}
