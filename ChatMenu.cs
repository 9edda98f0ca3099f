using UnityEngine;

/// <summary>
/// Chat panel of the main menu, shown while chat is connected. It lists the party's messages and
/// the private messages from friends that ChatHandler passes on.
/// </summary>
public class ChatMenu : MonoBehaviour
{
    [SerializeField]
    private ChatWindow chatWindow;

    public void AddMessage_Public(string senderName, string message)
    {
        chatWindow.AddMessage_Public(senderName, message);
    }

    public void AddMessage_Private(string senderName, string message)
    {
        chatWindow.AddMessage_Private(senderName, message);
    }

    public void AddMessage_ISay(string senderName, string message)
    {
        chatWindow.AddMessage_ISay(senderName, message);
    }
}
