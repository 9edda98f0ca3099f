/*
 * On Start, restores the saved nickname into the label and the Photon player name, which stays
 * empty if none is saved. On submit, it saves the new name, opens the main menu and hides this
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;

public class LoginMenu : Photon.PunBehaviour
{
    [SerializeField] private GameMainMenu gameMainMenu;
    [SerializeField] private UILabel edtNickname;
    [SerializeField] private UILabel messages;
	
	void Start()
	{
		string playerName = string.Empty;
		if (this.edtNickname != null&& PlayerPrefs.HasKey("PlayerName"))
		{
			playerName = PlayerPrefs.GetString("PlayerName");
            UnityEngine.Debug.Log(playerName);
			this.edtNickname.text = playerName;
		}
		PhotonNetwork.playerName = playerName;
	}

    public void SetPlayerName(string value)
    {
        // The Photon name gets a trailing space while the preference keeps the raw value, so after
        // a restart Start sets the name without the space.
        PhotonNetwork.playerName = value + " ";
        PlayerPrefs.SetString("PlayerName", value);

		gameMainMenu.OpenMenu();
		gameObject.SetActive(false);
    }
}
