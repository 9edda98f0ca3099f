/*
 * Gates room creation on the number of semicolon-separated entries in the saved friend list, swaps
 * the main menu for this panel prefilled with the player's name, and hands the room name to the
 * main menu only after it passes the blocked-word check.
 */
using UnityEngine;

public class CreateRoomMenu : MonoBehaviour
{
    [SerializeField]
    private GameMainMenu gameMainMenu;
    [SerializeField]
    private UIInput roomName_UIInput;

    public void OpenMenu()
    {
        // An empty saved list still splits into one entry, so it counts as one friend.
        if (PlayerPrefs.GetString("FriendList", string.Empty).Split(';').Length >= GameCommonProperties.UnlockRoomFriendsCount)
        {
            gameMainMenu.CloseMenu();
            gameObject.SetActive(true);
            roomName_UIInput.value = PlayerInformation.MyName;
        }
        else
        {
            GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage("好友达到3个或以上解锁房间功能");
        }
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void CreateRoom()
    {
        if(CheckRoomName(roomName_UIInput.value))
        {
            gameMainMenu.CreateCustomRoom(roomName_UIInput.value);
        }
    }

    public bool CheckRoomName(string roomName)
    {

        // Spaces and 丶 are removed first, so a blocked word split by them still matches.
        if (!SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(roomName, new string[] { " ", "丶" })))
        {
            return true;
        }
        GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Sensitive word in Room Name", true));
        return false;
    }
}
