/*
 * One pending request entry, either a friend request or a party invite, set up by the manager
 * through Initialized. Each button reports the choice to the manager, asks it to drop this entry
 * so the rest are restacked, and destroys the entry. An accept is refused with a message, leaving
 * the entry in place, when the friend limit is reached or the player already has a team.
 */
using UnityEngine;

public class RequestsWindow : MonoBehaviour {

    private RequestsWindowsManager requestsWindowsManager;

    public string id;
    public string name;
    public string leaderID;

    [SerializeField]
    private UILabel name_UILabel;

    public void Initialized(RequestsWindowsManager _requestsWindowsManager, string _id, string _name, string _leaderID) {

        requestsWindowsManager = _requestsWindowsManager;
        id = _id;
        name = _name;
        leaderID = _leaderID;

        name_UILabel.text = name;
    }

    /// <summary>
    /// Friend-request form: leaderID is left unset, so only the friend buttons use this entry's
    /// data.
    /// </summary>
    public void Initialized(RequestsWindowsManager _requestsWindowsManager, string _id, string _name)
    {

        requestsWindowsManager = _requestsWindowsManager;
        id = _id;
        name = _name;

        name_UILabel.text = name;
    }

    //添加玩家为好友
    public void Accept_AddFriend() {

        // The entry leaves the manager's list before it is destroyed, so the restack that
        // RemoveRequestsWindow performs no longer counts it.
        if (!ChatHandler.Instance.IsOverFriendsCountLimit())
        {
            requestsWindowsManager.Accept_AddFriend(id, name);
            requestsWindowsManager.RemoveRequestsWindow(this);
            Destroy(gameObject);
        }
        else
        {
            if (Localization.language != "English")
            {
                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("好友数量不能超出" + GameCommonProperties.FriendsCountLimit + "个");
            }
            else
            {
                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("No more than " + GameCommonProperties.FriendsCountLimit + " friends");
            }
            
        }
    }
    //取消添加玩家好友
    public void Decline_AddFriend() {

        requestsWindowsManager.Decline_AddFriend(id, name);
        requestsWindowsManager.RemoveRequestsWindow(this);
        Destroy(gameObject);
    }
    //确认邀请玩家队伍
    public void Accept_InviteParty() {

        // A party invite can only be accepted while the player has no team ID.
        if (PlayerInformation.MyTeamID == string.Empty)
        {
            requestsWindowsManager.Accept_InviteParty(leaderID);
            requestsWindowsManager.RemoveRequestsWindow(this);
            Destroy(gameObject);
        }
        else
        {
            FindObjectOfType<MessageWindow>().ShowMessage(Localization.Get("You already have a team"));
        }
    }
    //忽略邀请玩家队伍
    public void Decline_InviteParty() {

        requestsWindowsManager.Decline_InviteParty(leaderID);
        requestsWindowsManager.RemoveRequestsWindow(this);
        Destroy(gameObject);
    }
}
