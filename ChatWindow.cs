/*
 * Keeps a rolling list of at most ten chat lines and shows them in one NGUI label. Each add method
 * first drops the oldest line when ten are held, then appends a line built from a colour tag, an
 * optional localized prefix, the name and the message. Each then calls UpdateMessage, which
 * rebuilds the label text and resets the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel chatMessage_UILabel;

	[SerializeField]
	private UIScrollView uiScrollView;

	private List<string> messages = new List<string>();

	private float nowHeight;

	private int nowChatMEssageCount;

	private int nowChatMessageIndex = 1;

	public void AddMessage_Public(string name, string message)
	{
		// Removing before adding keeps the count at ten. The eleventh message pushes out the
		// first.
		if (messages.Count >= 10)
		{
			messages.RemoveAt(0);
		}
		messages.Add("[549EFBFF]" + name + "：[ffffff]" + message);
		UpdateMessage();
	}

	public void AddMessage_Public(string color, string name, string message)
	{
		if (messages.Count >= 10)
		{
			messages.RemoveAt(0);
		}
		messages.Add(color + name + "：[ffffff]" + message);
		UpdateMessage();
	}

	public void AddMessage_Private(string name, string message)
	{
		if (messages.Count >= 10)
		{
			messages.RemoveAt(0);
		}
		// Only the English language string selects the English prefix, and any other language gets
		// the Chinese one.
		if (Localization.language == "English")
		{
			messages.Add("[549EFBFF][Private]" + name + "：[ffffff]" + message);
		}
		else
		{
			messages.Add("[549EFBFF][悄悄话]" + name + "：[ffffff]" + message);
		}
		UpdateMessage();
	}

	public void AddMessage_ISay(string name, string message)
	{
		if (messages.Count >= 10)
		{
			messages.RemoveAt(0);
		}
		if (Localization.language == "English")
		{
			messages.Add("[ffffff][Me]" + name + "：[ffffff]" + message);
		}
		else
		{
			messages.Add("[ffffff][我]" + name + "：[ffffff]" + message);
		}
		UpdateMessage();
	}

	/// <summary>
	/// Lines are joined with newlines and no trailing newline. An empty list yields an empty label.
	/// </summary>
	private void UpdateMessage()
	{
		string text = string.Empty;
		for (int i = 0; i < messages.Count; i++)
		{
			text += messages[i];
			if (i < messages.Count - 1)
			{
				text += "\n";
			}
		}
		chatMessage_UILabel.text = text;
		// The scroll view is reset after each rebuild so it fits the new text.
		uiScrollView.ResetPosition();
	}
}
