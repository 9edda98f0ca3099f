/*
 * Runs the in-match quick-chat panel: opening it hides the survivor-count, car and chat buttons,
 * and closing brings them back. On the first open it splits PlayerInformation.ShortcutChatMessages
 * on '|' and gives one piece to each button in order. Edited messages pass a blocked-word check
 * before they are saved, and SendChat publishes a '|'-separated line to the room channel, at most
 * one send per second.
 */
using UnityEngine;
using ExitGames.Client.Photon.LoadBalancing;

public class ShortcutChatMenu : MonoBehaviour 
{
	[SerializeField] private GameObject surviverCountAndSettingButton;
	[SerializeField] private GameObject getOnAndOffCarButtons;
	[SerializeField] private GameObject chatButtons;
	
	[SerializeField] private ShortcutChatButton[] shortcutChatButtons;
	
	private bool isInitialized;
	
	public void OpenMenu()
	{
		surviverCountAndSettingButton.SetActive(false);
		getOnAndOffCarButtons.SetActive(false);
		chatButtons.SetActive(false);
		
		gameObject.SetActive(true);
		
		Initialized();
	}
	
	public void CloseMenu()
	{
		surviverCountAndSettingButton.SetActive(true);
		getOnAndOffCarButtons.SetActive(true);
		chatButtons.SetActive(true);
		
		gameObject.SetActive(false);
	}
	
	public void Initialized()
	{
		if(!isInitialized)
		{
			isInitialized = true;
			
			string[] shortcutChatMessages = PlayerInformation.ShortcutChatMessages.Split('|');
			// The loop runs over the buttons, so the stored string needs at least as many pieces
			// as there are buttons or indexing throws; extra pieces are ignored.
			for(int i=0; i<shortcutChatButtons.Length; i++)
			{
				shortcutChatButtons[i].SetMessage(shortcutChatMessages[i]);
			}	
		}
	}
	
	public void UpdateShortcutChat(int index, string message)
	{
		// Blocked words are checked with spaces removed. A blocked message becomes empty and empty
		// messages are not saved, so the button keeps its old message.
		if(SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, " ")))
		{
			message = string.Empty;
		}
		
		if(message != string.Empty)
		{
			PlayerInformation.SetShortcutChatMessages(index, message);
			shortcutChatButtons[index].SetMessage(message);
		}
	}
	
	private bool sendLock;
	public void SendChat(string message)
	{
		if(SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, " ")))
		{
			// A blocked message is still sent, but it is replaced by a fixed phrase chosen by
			// language.
			if(Localization.language == "English")
                message = "HAHA";
            else
				message = "喵喵喵?";	
		}
		
		if(!sendLock && message != string.Empty)
		{
			sendLock = true;
			
			// Fields in order: marker, name, network ID, team ID, army-group ID, text. A '|'
			// inside the text adds extra separators.
			ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyRoomChannel, "#Message|" + PlayerInformation.MyName + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message, false);
			
			// sendLock stays true for one second; sends during that time are dropped, not queued.
			Invoke("SendUnlock", 1f);
		}
	}
	
	private void SendUnlock()
	{
		sendLock = false;
	}
}
