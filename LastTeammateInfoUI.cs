using UnityEngine;

/// <summary>
/// One row of the recent teammates list, with a button that sends a friend request.
/// </summary>
public class LastTeammateInfoUI : MonoBehaviour
{
    [SerializeField]
    private UILabel name_UILabel;
    [SerializeField]
    private UILabel id_UILabel;

    public string playerID;
    public string playerName;

    private LastTeammateMenu lastTeammateMenu;

    public void Initialized(LastTeammateMenu _lastTeammateMenu, string _name, string _id)
    {
        lastTeammateMenu = _lastTeammateMenu;
        playerName = _name;
        playerID = _id;
        name_UILabel.text = playerName;
        id_UILabel.text = "ID : " + playerID;
    }

    public void FriendRequests()
    {
        lastTeammateMenu.FriendRequests(playerID);
    }
}
