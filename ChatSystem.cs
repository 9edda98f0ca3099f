/*
 * Routes incoming chat messages to the chat window and to in-world speech bubbles, and publishes
 * the local player's outgoing messages. Which incoming public messages are shown depends on the
 * static game state and on whether the sender shares the local player's team or army group.
 * Outgoing text is screened for blocked words, then packed into one pipe-separated string and
 * published to the team channel.
 */
using UnityEngine;

public class ChatSystem : MonoBehaviour
{
	[SerializeField]
	private ChatWindow chatWindow;

	[SerializeField]
	private GameManager gameManager;

	[SerializeField]
	private GameCamera gameCamera;

	[SerializeField]
	private TeammateManager teammateManager;

	[SerializeField]
	private ReplyPlayersManager replyPlayersManager;

	/// <summary>
	/// Any game state other than Lobby, WaittingRoom and Playing drops the message.
	/// </summary>
	public void AddMessage_Public(string senderName, string senderID, string senderTeamID, string senderArmyGroupID, string message)
	{
		// In the lobby every public message is listed, with the window's default name colour, and
		// no speech bubble is shown.
		if (GameManager.gameState == GameState.Lobby)
		{
			chatWindow.AddMessage_Public(senderName, message);
			return;
		}
		if (GameManager.gameState == GameState.WaittingRoom)
		{
			// Only teammates appear in the window here, coloured with the colour the teammate
			// manager keeps for that sender ID.
			if (senderTeamID == PlayerInformation.MyTeamID)
			{
				HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(senderID);
				chatWindow.AddMessage_Public(humanIdNameColor.textColor, senderName, message);
			}
			Human human = gameManager.FindHumanByID(senderID);
			// The speech bubble needs a found Human that either shows its UI or sits in a car.
			if (human != null && (human.isShowUI || human.nowCar != null))
			{
				human.Say(message);
			}
			return;
		}
		if (GameManager.gameState == GameState.Playing)
		{
			// In play, teammates get their own colour and members of the same army group get a
			// fixed colour tag. Anyone else gets only the speech bubble, which here also shows for
			// a Human on the plane.
			if (senderTeamID == PlayerInformation.MyTeamID)
			{
				HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(senderID);
				chatWindow.AddMessage_Public(humanIdNameColor.textColor, senderName, message);
			}
			else if (senderArmyGroupID == PlayerInformation.MyArmyGroupID)
			{
				chatWindow.AddMessage_Public("[006CFFFF]", senderName, message);
			}
			Human human = gameManager.FindHumanByID(senderID);
			if (human != null && (human.isShowUI || human.nowCar != null || human.onPlane))
			{
				human.Say(message);
			}
		}
	}

	public void AddMessage_Private(string senderName, string senderID, string senderTeamID, string senderArmyGroup, string message)
	{
		// The reply list is optional, so the sender is recorded only when a manager is assigned.
		if (replyPlayersManager != null)
		{
			replyPlayersManager.AddPlayer(senderID, senderName);
		}
		chatWindow.AddMessage_Private(senderName, message);
	}

	public void AddMessage_ISay(string senderName, string message)
	{
		chatWindow.AddMessage_ISay(senderName, message);
	}

	public void SendChatMessage(string message)
	{
		// Spaces are stripped before the check, so spacing out a blocked word still matches, and
		// the whole message is replaced rather than masked.
		if (SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, new string[] { " " })))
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
		// Empty text is never published.
		if (message != string.Empty)
		{
			// Field order is name, network ID, team ID, army group ID, then the text, matching the
			// five parameters of AddMessage_Public.
			ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Message|" + PlayerInformation.MyName + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message, false);
		}
	}
}
