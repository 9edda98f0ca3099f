/*
 * Confirmation window for removing one friend. Initialized stores the menu and friend id and shows
 * the name, and DeleteFriend asks the menu to remove that id before destroying the window.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class DeleteFriendWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel name_Label;

	private FriendsListMenu friendsListMenu;
	private string id;

	public void Initialized(FriendsListMenu _friendsListMenu, string _id, string _name)
	{
		id = _id;
		friendsListMenu = _friendsListMenu;
		name_Label.text = _name;
	}

	public void DeleteFriend()
	{
		friendsListMenu.RemoveFriend(id);
		DestroyWindow();
	}

	public void DestroyWindow()
	{
		Destroy(gameObject);
	}
}
