/*
 * Shows one stored quick-chat message on a button. An empty message hides the send button and the
 * label and widens the revise button to fill the slot; a non-empty message shows them again and
 * shrinks the revise button back to a small square.
 */
using UnityEngine;

public class ShortcutChatButton : MonoBehaviour 
{
	public int index;
	[SerializeField] private GameObject sendMessageButton;
	[SerializeField] private Transform reviseButton;
	[SerializeField] private UILabel message_UILabel;
	public string message;
	
	public void SetMessage(string _message)
	{
		message = _message;
		
		// The test compares with string.Empty only, so a null message takes the else branch and
		// sets the label text to null.
		if(message == string.Empty)
		{
			sendMessageButton.SetActive(false);
			message_UILabel.gameObject.SetActive(false);
			
			reviseButton.transform.localPosition = new Vector3(-73.4f, 0, 0);
			// The collider widens to 182 by 42 to cover the space left by the hidden label; the
			// other branch returns it to 42 by 42.
			reviseButton.GetComponent<BoxCollider>().size = new Vector3(182, 42, 0);
		}
		else
		{
			sendMessageButton.SetActive(true);
			message_UILabel.gameObject.SetActive(true);
			
			reviseButton.transform.localPosition = new Vector3(0.5f, 0, 0);
			message_UILabel.text = message;
			reviseButton.GetComponent<BoxCollider>().size = new Vector3(42, 42, 0);
		}
	}
}
