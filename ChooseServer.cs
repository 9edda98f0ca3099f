/*
 * Picks which Photon region the game connects to and keeps the server indicators and label in step
 * with it. On the first run a server is chosen from the system language and a PlayerPrefs flag is
 * set. Each Awake then applies the current PlayerInformation.NowServer through SettingServer. The
 * two public handlers switch region by rewriting the Photon app IDs and name server host,
 * disconnecting both the PUN and chat clients, and reloading the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseServer : MonoBehaviour
{
	public GameObject usingChina;

	public GameObject usingUS;

	public UILabel nowServer_UILabel;

	private void Awake()
	{
		AutoSettingServer();
	}

	private void AutoSettingServer()
	{
		// The flag is written in both branches, so the language-based choice happens only once.
		// Later runs keep whatever NowServer holds.
		if (PlayerPrefs.GetInt("SetServerOnce", 0) == 0)
		{
			switch (Application.systemLanguage)
			{
			default:
				PlayerPrefs.SetInt("SetServerOnce", 1);
				PlayerInformation.NowServer = "us";
				break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
				PlayerPrefs.SetInt("SetServerOnce", 1);
				PlayerInformation.NowServer = "cn";
				break;
			}
		}
		SettingServer();
	}

	private void SettingServer()
	{
		switch (PlayerInformation.NowServer)
		{
		// An unknown value falls back to the China settings and rewrites NowServer to "cn", so
		// later comparisons see a known value.
		default:
			PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
			PhotonNetwork.PhotonServerSettings.ChatAppID = "YOUR_PHOTON_CHAT_APP_ID_CN";
			PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";
			PlayerInformation.NowServer = "cn";
			usingChina.SetActive(value: true);
			usingUS.SetActive(value: false);
			nowServer_UILabel.text = Localization.Get("NowServer:China", true);
			break;
		case "cn":
			PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
			PhotonNetwork.PhotonServerSettings.ChatAppID = "YOUR_PHOTON_CHAT_APP_ID_CN";
			PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";
			usingChina.SetActive(value: true);
			usingUS.SetActive(value: false);
			nowServer_UILabel.text = Localization.Get("NowServer:China", true);
			break;
		case "us":
			PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_US";
			PhotonNetwork.PhotonServerSettings.ChatAppID = "YOUR_PHOTON_CHAT_APP_ID_US";
			PhotonNetwork.networkingPeer.NameServerHost = "ns.exitgames.com";
			usingChina.SetActive(value: false);
			usingUS.SetActive(value: true);
			nowServer_UILabel.text = Localization.Get("NowServer:US", true);
			break;
		}
	}

	public void ChinaServer()
	{
		// Choosing the region already in use does nothing, which avoids a needless disconnect and
		// reload.
		if (PlayerInformation.NowServer != "cn")
		{
			PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_CN";
			PhotonNetwork.PhotonServerSettings.ChatAppID = "YOUR_PHOTON_CHAT_APP_ID_CN";
			PhotonNetwork.networkingPeer.NameServerHost = "ns-cn.exitgames.com";
			PlayerInformation.NowServer = "cn";
			nowServer_UILabel.text = Localization.Get("NowServer:China", true);
			usingChina.SetActive(value: true);
			usingUS.SetActive(value: false);
			// Both connections are dropped before the reload so the scene reconnects with the new
			// IDs and host.
			PhotonNetwork.Disconnect();
			ChatHandler.Instance.Client.Disconnect();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}

	public void USServer()
	{
		if (PlayerInformation.NowServer != "us")
		{
			PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID_US";
			PhotonNetwork.PhotonServerSettings.ChatAppID = "YOUR_PHOTON_CHAT_APP_ID_US";
			PhotonNetwork.networkingPeer.NameServerHost = "ns.exitgames.com";
			PlayerInformation.NowServer = "us";
			nowServer_UILabel.text = Localization.Get("NowServer:US", true);
			usingChina.SetActive(value: false);
			usingUS.SetActive(value: true);
			PhotonNetwork.Disconnect();
			ChatHandler.Instance.Client.Disconnect();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
