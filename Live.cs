/*
 * Polls for a new announcement in the current language every two seconds, starting three seconds
 * after Awake, and shows it once it changes. The public fields are set by other code. Messages
 * take the form "url|text", and the URL is kept for LiveURL to open.
 */
using System;
using UnityEngine;

public class Live : MonoBehaviour
{
    [SerializeField] private UILabel liveMesssage;
    private string liveURL;
    private string nowLiveMessage;
    public string newLiveMessage_CN = string.Empty;
    public string newLiveMessage_EN = string.Empty;

    private void Awake()
    {
        InvokeRepeating("CheckNewLiveMessage", 3f, 2f);
        liveMesssage.gameObject.SetActive(false);    
    }

    private void CheckNewLiveMessage()
    {
        if(Localization.language == "English")
        {
            // Empty or unchanged messages are ignored, so each message is applied once.
            if(newLiveMessage_EN != string.Empty && newLiveMessage_EN != nowLiveMessage)
            {
                nowLiveMessage = newLiveMessage_EN;
                SetLiveMessage(nowLiveMessage);
            }
        }
        else
        {
            if(newLiveMessage_CN != string.Empty && newLiveMessage_CN != nowLiveMessage)
            {
                nowLiveMessage = newLiveMessage_CN;
                SetLiveMessage(nowLiveMessage);
            }
        }
    }

    public void SetLiveMessage(string messsage)
    {
        liveMesssage.gameObject.SetActive(true);
        string[] parts = messsage.Split(new char[] { '|' });
        liveURL = parts[0];
        // Literal backslash-n sequences in the text become real line breaks.
        liveMesssage.text = parts[1].Replace(@"\n", "\n");
    }

    public void LiveURL()
    {
        Application.OpenURL(liveURL);
    }
}
