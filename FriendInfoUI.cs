/*
 * Drives one row of the friends list: name, online status, invite button and chat. FriendsListMenu
 * passes itself in through Initialized so that RemoveFriend can open its delete window. Invites
 * and chat go out as private chat messages whose fields are joined with "/" or "|".
 */
using UnityEngine;

public class FriendInfoUI : MonoBehaviour
{
    [SerializeField] private UILabel name_UILabel;
    [SerializeField] private UILabel onlineStatus_UILabel;
    [SerializeField] private UIButton inviteFriends_UIButton;
    [SerializeField] private BoxCollider inviteFriendsButton_BoxCollider;
    [SerializeField] private UISprite inviteFriendsButton_UISprite;

    [SerializeField] private GameObject chatButton;

    // 朋友的ID
    public string playerID;
    // 朋友的名字
    public string playerName;

    private FriendsListMenu friendsListMenu;

    float lastSendTime;

    public void Initialized(FriendsListMenu _friendsListMenu, string _name, string _id, string _status)
    {
        playerName = _name;
        playerID = _id;
        friendsListMenu = _friendsListMenu;
        name_UILabel.text = playerName;

        UpdateFriendInfoUI(_status);
    }

    /// <summary>
    /// Offline disables invite and hides chat, Online enables both, and Playing disables invite but
    /// keeps chat; any other status leaves the row as it was.
    /// </summary>
    public void UpdateFriendInfoUI(string status)
    {
        switch (status)
        {
            case "Offline":
                onlineStatus_UILabel.text = Localization.Get("Offline");
                onlineStatus_UILabel.GetComponent<UILabel>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
                inviteFriends_UIButton.enabled = false;
                inviteFriendsButton_BoxCollider.enabled = false;
                inviteFriends_UIButton.normalSprite = "Button_Gray_Up";

                chatButton.SetActive(false);
                break;
            case "Online":
                onlineStatus_UILabel.text = Localization.Get("Online");
                onlineStatus_UILabel.GetComponent<UILabel>().color = new Color(34 / 255f, 214 / 255f, 43 / 255f);
                inviteFriends_UIButton.enabled = true;
                inviteFriendsButton_BoxCollider.enabled = true;
                inviteFriends_UIButton.normalSprite = "Button_Blue_Up";
                chatButton.SetActive(true);
                break;
            case "Playing":
                onlineStatus_UILabel.text = Localization.Get("Playing");
                onlineStatus_UILabel.GetComponent<UILabel>().color = new Color(34 / 255f, 214 / 255f, 43 / 255f);
                inviteFriends_UIButton.enabled = false;
                inviteFriendsButton_BoxCollider.enabled = false;
                inviteFriends_UIButton.normalSprite = "Button_Gray_Up";

                chatButton.SetActive(true);
                break;
        }
    }

    public void SetPlayerName(string _playerName)
    {
        playerName = _playerName;
        name_UILabel.text = playerName;
    }

    public void InviteParty()
    {
        // With no team ID yet, a team is created, its chat channel joined and the party menu
        // opened before the invite is sent.
        if (PlayerInformation.MyTeamID == string.Empty)
        {
            TeamInfosManager.MyTeamInfo_Create();
            ChatHandler.Instance.JoinTeamChannel(PlayerInformation.MyTeamChannel);
            GameObject.FindWithTag("GamePartyMenu").GetComponent<GamePartyMenu>().OpenMenu();
        }
        
        Debug.Log("发送到组队邀请到指定ID : "+ playerID);

        // Sends at most one invite every 2 s of game time; extra clicks are dropped.
        if (Time.time - lastSendTime > 2)
        {
            lastSendTime = Time.time;

            // Fields after the tag are network ID, name and the team leader ID twice, separated by
            // "/".
            ChatHandler.Instance.Client.SendPrivateMessage(playerID, "#InviteParty_Request/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName + "/" + TeamInfosManager.myTeamInfo.leaderID + "/" + TeamInfosManager.myTeamInfo.leaderID);
        }
    }

    public void RemoveFriend()
    {
        friendsListMenu.InstantiateDeleteFriendWindow(playerID, playerName);
    }

    public void SendChat(string message)
    {
        // Spaces are stripped before the blocked-word check, and a match replaces the whole
        // message with a fixed placeholder for the current language.
        if (SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, " ")))
        {
            if (Localization.language == "English")
            {
                message = "HAHA";
            }
            else
            {
                message = "喵喵喵?";
            }
        }

        if (message != string.Empty)
        {
            // Fields are name, network ID, team ID, army group and text, separated by "|".
            ChatHandler.Instance.Client.SendPrivateMessage(playerID, "#Message|" + PlayerInformation.MyName  + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message);
        }
    }
}
