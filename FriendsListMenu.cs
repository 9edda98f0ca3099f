/*
 * Shows the player's friends as a scrollable column of rows, one per friend, held in three lists
 * for online, playing and offline friends. OpenMenu rebuilds every row from ChatHandler's friend
 * list, then polls statuses every three seconds and moves rows between the lists as statuses
 * change. CloseMenu hides the panel and stops the polling. Sorting lays the rows out after each
 * change, so list order is screen order: online first, then playing, then offline. Adding,
 * removing and renaming friends update both ChatHandler and the matching row.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendsListMenu : MonoBehaviour
{
    public GameObject uiPanel;
    [SerializeField]
    FriendInfoUI friendInfoUI_Prefab;
    [SerializeField]
    DeleteFriendWindow deleteFriendWindow_Prefab;
    [SerializeField]
    Transform friendListRoot;
    [SerializeField]
    UILabel myID_UILabel;

    [SerializeField]
    UIPanel scrollView_UIPanel;
    [SerializeField]
    UICullContent uiCullContent;
    [SerializeField]
    UILabel friendsCount_UILabel;

    /// <summary>
    /// Each row sits in at most one of these lists, and its index there decides its slot within its
    /// group on screen.
    /// </summary>
    List<FriendInfoUI> friendInfoUIList_Online = new List<FriendInfoUI>();
    List<FriendInfoUI> friendInfoUIList_Playing = new List<FriendInfoUI>();
    List<FriendInfoUI> friendInfoUIList_Offline = new List<FriendInfoUI>();

    public void OpenMenu()
    {
        uiPanel.SetActive(true);
        InitializedFriendsList();
        // The first poll runs three seconds after opening and repeats every three seconds until
        // CloseMenu cancels it by the same method name.
        InvokeRepeating("RefreshAllFriendsStatus", 3f, 3f);
    }

    public void CloseMenu()
    {
        uiPanel.SetActive(false);
        CancelInvoke("RefreshAllFriendsStatus");
    }

    public void SetMyID()
    {
        myID_UILabel.text = Localization.Get("YOUR ID", true) + " : " + PlayerInformation.GetPlayerNetworkID();
    }

    void RefreshAllFriendsStatus()
    {
        // Passes each friend's current ChatHandler status to RefreshFriendsStatus; a friend with
        // no row matches none of its searches and is skipped.
        for (int i = 0; i < ChatHandler.Instance.GetFriendList().Count; ++i)
        {
            RefreshFriendsStatus(ChatHandler.Instance.GetFriendList()[i].Id, ChatHandler.Instance.GetFriendList()[i].Status);
        }
    }

    /// <summary>
    /// Searches the online, playing and offline rows in that order for the ID, relabels the row
    /// with the readable status and moves it to the list for that status. A moved row is appended,
    /// so it lands at the bottom of its new group. For example, a playing friend who goes offline
    /// leaves the playing list for the end of the offline list, and Sorting shifts each row below
    /// its old slot up by one. Any other status only relabels the row and leaves it in place.
    /// </summary>
    public void RefreshFriendsStatus(string _id, int _status)
    {
        for (int i = 0; i < friendInfoUIList_Online.Count; ++i)
        {
            if (friendInfoUIList_Online[i].playerID == _id)
            {
                friendInfoUIList_Online[i].UpdateFriendInfoUI(GetReadableFriendStatus(_status));
                switch (GetReadableFriendStatus(_status))
                {
                    case "Online":
                        break;
                    case "Playing":
                        friendInfoUIList_Playing.Add(friendInfoUIList_Online[i]);
                        // Returning right after RemoveAt stops the loop from running on with
                        // shifted indices, and keeps the moved row from being found again in a
                        // later search.
                        friendInfoUIList_Online.RemoveAt(i);
                        Sorting();
                        return;
                    case "Offline":
                        friendInfoUIList_Offline.Add(friendInfoUIList_Online[i]);
                        friendInfoUIList_Online.RemoveAt(i);
                        Sorting();
                        return;
                }
            }
        }
        for (int i = 0; i < friendInfoUIList_Playing.Count; ++i)
        {
            if (friendInfoUIList_Playing[i].playerID == _id)
            {
                friendInfoUIList_Playing[i].UpdateFriendInfoUI(GetReadableFriendStatus(_status));
                switch (GetReadableFriendStatus(_status))
                {
                    case "Online":
                        friendInfoUIList_Online.Add(friendInfoUIList_Playing[i]);
                        friendInfoUIList_Playing.RemoveAt(i);
                        Sorting();
                        return;
                    case "Playing":
                        break;
                    case "Offline":
                        friendInfoUIList_Offline.Add(friendInfoUIList_Playing[i]);
                        friendInfoUIList_Playing.RemoveAt(i);
                        Sorting();
                        return;
                }
            }
        }
        for (int i = 0; i < friendInfoUIList_Offline.Count; ++i)
        {
            if (friendInfoUIList_Offline[i].playerID == _id)
            {
                friendInfoUIList_Offline[i].UpdateFriendInfoUI(GetReadableFriendStatus(_status));
                switch (GetReadableFriendStatus(_status))
                {
                    case "Online":
                        friendInfoUIList_Online.Add(friendInfoUIList_Offline[i]);
                        friendInfoUIList_Offline.RemoveAt(i);
                        Sorting();
                        return;
                    case "Playing":
                        friendInfoUIList_Playing.Add(friendInfoUIList_Offline[i]);
                        friendInfoUIList_Offline.RemoveAt(i);
                        Sorting();
                        return;
                    case "Offline":
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Takes comma-separated entries of the form id|name, such as "a1|Tom,b2|Ann". Each entry whose
    /// ID matches a friend with a different stored name is removed and re-added in ChatHandler
    /// under the new name. The first row with that ID in each list is then renamed in place,
    /// without moving. An entry whose ID matches a friend must contain '|', or reading its name
    /// fails.
    /// </summary>
    public void UpdateLocalPlayerName(string _playersStr)
    {
        bool notifyInviteHUDAvatar = false;

        string[] _players = _playersStr.Split(',');
        for (int i = 0; i < _players.Length; ++i)
        {
            string[] _playerInfo = _players[i].Split('|');
            for (int j = 0; j < ChatHandler.Instance.GetFriendList().Count; ++j)
            {
                if (_playerInfo[0] == ChatHandler.Instance.GetFriendList()[j].Id && _playerInfo[1] != ChatHandler.Instance.GetFriendList()[j].Name)
                {
                    notifyInviteHUDAvatar = true;
                    ChatHandler.Instance.RemoveFriend(_playerInfo[0]);
                    ChatHandler.Instance.AddFriend(_playerInfo[0], _playerInfo[1]);
                    for (int k = 0; k < friendInfoUIList_Online.Count; ++k)
                    {
                        if (friendInfoUIList_Online[k].playerID == _playerInfo[0])
                        {
                            friendInfoUIList_Online[k].SetPlayerName(_playerInfo[1]);
                            break;

                        }
                    }
                    for (int k = 0; k < friendInfoUIList_Playing.Count; ++k)
                    {
                        if (friendInfoUIList_Playing[k].playerID == _playerInfo[0])
                        {
                            friendInfoUIList_Playing[k].SetPlayerName(_playerInfo[1]);
                            break;
                        }
                    }
                    for (int k = 0; k < friendInfoUIList_Offline.Count; ++k)
                    {
                        if (friendInfoUIList_Offline[k].playerID == _playerInfo[0])
                        {
                            friendInfoUIList_Offline[k].SetPlayerName(_playerInfo[1]);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch. Old rows are destroyed, the cull helper is reset and the
    /// scroll view is put back at its top. Then one row is made per friend whose status is Online,
    /// Playing or Offline, in ChatHandler's order.
    /// </summary>
    public void InitializedFriendsList()
    {
        ClearFriendsInfoUIs();
        uiCullContent.Reset();
        scrollView_UIPanel.transform.localPosition = Vector3.zero;
        scrollView_UIPanel.clipOffset = Vector2.zero;
        for (int i = 0; i < ChatHandler.Instance.GetFriendList().Count; ++i)
        {
            switch (GetReadableFriendStatus(ChatHandler.Instance.GetFriendList()[i].Status))
            {
                case "Online":
                    friendInfoUIList_Online.Add(Instantiate(friendInfoUI_Prefab, Vector3.zero, Quaternion.identity, friendListRoot) as FriendInfoUI);
                    friendInfoUIList_Online[friendInfoUIList_Online.Count - 1].Initialized(this, ChatHandler.Instance.GetFriendList()[i].Name, ChatHandler.Instance.GetFriendList()[i].Id, "Online");
                    break;
                case "Playing":
                    friendInfoUIList_Playing.Add(Instantiate(friendInfoUI_Prefab, Vector3.zero, Quaternion.identity, friendListRoot) as FriendInfoUI);
                    friendInfoUIList_Playing[friendInfoUIList_Playing.Count - 1].Initialized(this, ChatHandler.Instance.GetFriendList()[i].Name, ChatHandler.Instance.GetFriendList()[i].Id, "Playing");
                    break;
                case "Offline":
                    friendInfoUIList_Offline.Add(Instantiate(friendInfoUI_Prefab, Vector3.zero, Quaternion.identity, friendListRoot) as FriendInfoUI);
                    friendInfoUIList_Offline[friendInfoUIList_Offline.Count - 1].Initialized(this, ChatHandler.Instance.GetFriendList()[i].Name, ChatHandler.Instance.GetFriendList()[i].Id, "Offline");
                    break;
            }
        }
        Sorting();
        // The label reads the friend count over the limit; for example, 3 friends against a limit
        // of 20 gives "3/20".
        friendsCount_UILabel.text = ChatHandler.Instance.FriendsCount() + "/" + GameCommonProperties.FriendsCountLimit;
    }

    /// <summary>
    /// Places rows in one column 95 units apart, going down from y = 0, with one running index
    /// across all three lists. With two online, one playing and one offline friend, the rows land
    /// at y = 0, -95, -190 and -285. It has to run after any change to the lists, or rows overlap
    /// or leave gaps.
    /// </summary>
    public void Sorting()
    {
        int sortingIndex = 0;
        for (int i = 0; i < friendInfoUIList_Online.Count; ++i)
        {
            friendInfoUIList_Online[i].transform.localPosition = new Vector3(0f, sortingIndex * -95f, 0f);
            ++sortingIndex;
        }
        for (int i = 0; i < friendInfoUIList_Playing.Count; ++i)
        {
            friendInfoUIList_Playing[i].transform.localPosition = new Vector3(0f, sortingIndex * -95f, 0f);
            ++sortingIndex;
        }
        for (int i = 0; i < friendInfoUIList_Offline.Count; ++i)
        {
            friendInfoUIList_Offline[i].transform.localPosition = new Vector3(0f, sortingIndex * -95f, 0f);
            ++sortingIndex;
        }
    }

    void ClearFriendsInfoUIs()
    {
        // Destroys every child of friendListRoot, including any not held in the three lists, from
        // the last child down; the lists are then cleared so no destroyed row stays referenced.
        for (int i = friendListRoot.childCount - 1; i >= 0; --i)
        {
            Destroy(friendListRoot.GetChild(i).gameObject);
        }
        friendInfoUIList_Online.Clear();
        friendInfoUIList_Playing.Clear();
        friendInfoUIList_Offline.Clear();
    }

    /// <summary>
    /// Any value outside 0 to 6 gives an empty string, which none of the callers' cases match. Such
    /// friends get no row, and existing rows are relabelled with it but stay in their list.
    /// </summary>
    string GetReadableFriendStatus(int status)
    {
        switch (status)
        {
            case 0:
                return "Offline";
            case 1:
                return "Invisible";
            case 2:
                return "Online";
            case 3:
                return "Away";
            case 4:
                return "DND";
            case 5:
                return "LFG";
            case 6:
                return "Playing";
            default:
                break;
        }
        return string.Empty;
    }

    public void InstantiateDeleteFriendWindow(string id, string name)
    {
        Instantiate(deleteFriendWindow_Prefab, transform).Initialized(this, id, name);
    }

    /// <summary>
    /// The new row always goes to the end of the offline list, labelled Offline. If ChatHandler's
    /// friend list holds this ID, the next poll moves the row to its real group.
    /// </summary>
    public void AddFriend(string playerID, string playerName, int status)
    {
        friendInfoUIList_Offline.Add(Instantiate(friendInfoUI_Prefab, Vector3.zero, Quaternion.identity, friendListRoot) as FriendInfoUI);
        friendInfoUIList_Offline[friendInfoUIList_Offline.Count - 1].Initialized(this, playerName, playerID, "Offline");
        Sorting();
        friendsCount_UILabel.text = ChatHandler.Instance.FriendsCount() + "/" + GameCommonProperties.FriendsCountLimit;
    }

    /// <summary>
    /// ChatHandler drops the friend and the count label is updated before any row is looked up, so
    /// the count changes even when no row has this ID. Only the first matching row, searched
    /// online, then playing, then offline, is destroyed, and the rows below slide up through
    /// Sorting.
    /// </summary>
    public void RemoveFriend(string id)
    {
        ChatHandler.Instance.RemoveFriend(id);
        friendsCount_UILabel.text = ChatHandler.Instance.FriendsCount() + "/" + GameCommonProperties.FriendsCountLimit;

        for (int i = 0; i < friendInfoUIList_Online.Count; ++i)
        {
            if (friendInfoUIList_Online[i].playerID == id)
            {
                Destroy(friendInfoUIList_Online[i].gameObject);
                friendInfoUIList_Online.RemoveAt(i);
                Sorting();
                return;
            }
        }
        for (int i = 0; i < friendInfoUIList_Playing.Count; ++i)
        {
            if (friendInfoUIList_Playing[i].playerID == id)
            {
                Destroy(friendInfoUIList_Playing[i].gameObject);
                friendInfoUIList_Playing.RemoveAt(i);
                Sorting();
                return;
            }
        }
        for (int i = 0; i < friendInfoUIList_Offline.Count; ++i)
        {
            if (friendInfoUIList_Offline[i].playerID == id)
            {
                Destroy(friendInfoUIList_Offline[i].gameObject);
                friendInfoUIList_Offline.RemoveAt(i);
                Sorting();
                return;
            }
        }
    }
}
