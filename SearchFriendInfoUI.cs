using UnityEngine;

/// <summary>
/// One search result of the add-friend panel, with a button that sends a friend request.
/// </summary>
public class SearchFriendInfoUI : MonoBehaviour
{
    [SerializeField]
    private UILabel name_UILabel;
    [SerializeField]
    private UILabel id_UILabel;

    public string id;
    public string playerName;

    private AddFriendMenu addFriendMenu;

    public void Initialized(AddFriendMenu _addFriendMenu, string _id, string _name)
    {
        addFriendMenu = _addFriendMenu;
        id = _id;
        playerName = _name;
        name_UILabel.text = playerName;
        id_UILabel.text = "ID : " + id;
    }

    public void FriendRequests()
    {
        addFriendMenu.FriendRequests(id);
    }
}
