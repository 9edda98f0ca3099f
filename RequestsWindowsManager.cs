/*
 * Owns the stack of request entries: friend requests and party invites are instantiated under one
 * root, kept in a list and laid out top-down whenever the list changes. It also sends the chat
 * replies those entries trigger. Friend requests saved earlier are replayed once chat connects,
 * checked once a second from Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestsWindowsManager : MonoBehaviour {

    [SerializeField]
    private GamePartyMenu gamePartyMenu;

    [SerializeField]
    private RequestsWindow friendRequestsWindow_Prefab;
    [SerializeField]
    private RequestsWindow invitePartyRequestsWindow_Prefab;
    [SerializeField]
    private Transform requestsWindowsRoot;

    private List<RequestsWindow> requestsWindowList = new List<RequestsWindow>();

    [SerializeField]
    private FriendsListMenu friendsListMenu;

    void Start()
    {
        if(PlayerInformation.GetTempSaveFriendRequest() != string.Empty) {
            //Load聊天成功 之后再处理好流请求
            InvokeRepeating("CheckChatIsReady", 1f, 1f);
        }
    }

    
    /// <summary>
    /// Saved requests are '/'-separated, each as 'id|name'; empty pieces, such as after a trailing
    /// '/', are skipped, so 'a|Ann/b|Bob/' opens two entries. The store is cleared afterwards so
    /// they are not replayed again.
    /// </summary>
    private void CheckChatIsReady() {

        if (ChatHandler.Instance.IsConnected())
        {
            // Cancelled first so the replay runs only once.
            CancelInvoke("CheckChatIsReady");

            string[] saveFriendRequests = PlayerInformation.GetTempSaveFriendRequest().Split('/');
            for (int i = 0; i < saveFriendRequests.Length; i++)
            {
                if (saveFriendRequests[i] != string.Empty)
                {
                    string[] friendRequest = saveFriendRequests[i].Split('|');
                    AddFriendRequestsWindow(friendRequest[0], friendRequest[1]);
                }
            }
            PlayerInformation.ClearTempSaveFriendRequest();
        }
    }
    //邀请玩家组队窗口
    public void InvitePartyRequestsWindow(string id, string name, string leaderID)
    {

        // Duplicates are matched by id across both kinds of entry, so a second request from the
        // same sender opens nothing.
        for (int i = 0; i < requestsWindowList.Count; i++)
        {
            if (requestsWindowList[i].id == id)
            {
                return;
            }
        }
        requestsWindowList.Add(Instantiate(invitePartyRequestsWindow_Prefab, requestsWindowsRoot));
        requestsWindowList[requestsWindowList.Count - 1].Initialized(this, id, name, leaderID);

        ResetPosition();
    }
    //添加玩家好友窗口
    public void AddFriendRequestsWindow(string id, string name)
    {

        // A request from someone already in the friend list is accepted at once, with no entry
        // shown.
        for (int i = 0; i < ChatHandler.Instance.GetFriendList().Count; i++)
        {
            if (ChatHandler.Instance.GetFriendList()[i].Id == id)
            {
                Accept_AddFriend(id, name);
                return;
            }
        }
        for (int i = 0; i < requestsWindowList.Count; i++)
        {
            if (requestsWindowList[i].id == id)
            {
                return;
            }
        }
        requestsWindowList.Add(Instantiate(friendRequestsWindow_Prefab, requestsWindowsRoot));
        requestsWindowList[requestsWindowList.Count - 1].Initialized(this, id, name);

        ResetPosition();
    }

    public void RemoveRequestsWindow(RequestsWindow _friendRequestsWindow) {

        requestsWindowList.Remove(_friendRequestsWindow);
        ResetPosition();
    }

    private void ResetPosition() {
        for (int i = 0; i < requestsWindowList.Count; i++) {
            // Entries sit 135 units apart: index 0 at y 0, index 1 at -135, index 2 at -270.
            requestsWindowList[i].transform.localPosition = new Vector3(0, i * -135, 0);
        }
    }
    //接受添加玩家好友
    public void Accept_AddFriend(string newFriendID, string newFriendName) {

        // Reply is '#FriendReply/True/' followed by own network ID and name, separated by '/'.
        ChatHandler.Instance.Client.SendPrivateMessage(newFriendID, "#FriendReply/True/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
        ChatHandler.Instance.AddFriend(newFriendID, newFriendName);

        // The friends list is rebuilt only during a game and only while its panel is active.
        if (GameManager.gameState == GameState.Game && friendsListMenu.uiPanel.activeSelf) {

            friendsListMenu.InitializedFriendsList();
        }
    }
    //忽略添加玩家好友
    public void Decline_AddFriend(string newFriendID, string newFriendName)
    {

        ChatHandler.Instance.Client.SendPrivateMessage(newFriendID, "#FriendReply/False/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
    }
    //接受队伍邀请
    public void Accept_InviteParty(string leaderID) {

        // The reply carries own network ID, name, character, pet and VIP level, separated by '/'.
        ChatHandler.Instance.Client.SendPrivateMessage(leaderID, "#InviteParty_Reply/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName + "/" + PlayerInformation.UsingCharacter + "/" + PlayerInformation.UsingPet + "/" + PlayerInformation.VipLv, false);
    }
    //忽略队伍邀请
    public void Decline_InviteParty(string leaderID) {

        ChatHandler.Instance.Client.SendPrivateMessage(leaderID, "#InviteParty_Decline/" + PlayerInformation.MyName, false);
    }


}
