/*
 * Drives voice chat for a multiplayer room: outside single-player rooms it connects the Photon
 * Voice client, retries every 15 seconds, and keeps a persisted mute setting. Each
 * HumanPhotonVoice registers through Login, one as the local speaker, and every registered voice
 * gets the mute setting, which also restyles the mute and transmit buttons. Pressing transmit
 * starts the local voice and lowers other audio, and a once-per-second StopTransmit countdown ends
 * transmission after about three seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class PhotonVoiceManager : MonoBehaviour
{
    /// <summary>
    /// Seconds left in the current transmission; StopTransmit reads it once per second and
    /// decrements it after each call.
    /// </summary>
    private int transmitCountDownTime;
    [SerializeField] GameObject microphone_Transmit;
    [SerializeField] UISprite microphone_Transmit_UISprite;
    [SerializeField] UIButton microphone_Mute_UIButton;
    [SerializeField] UILabel soundRecording_UILabel;

    /// <summary>
    /// Stored in PlayerPrefs so the choice survives restarts; any nonzero stored value reads as
    /// muted, and a missing key reads as unmuted.
    /// </summary>
    public static bool Microphone_Mute
    {
        get
        {
            if (PlayerPrefs.GetInt("Microphone_Mute", 0) == 0) return false;
            else return true;
        }
        set
        {
            PlayerPrefs.SetInt("Microphone_Mute", value ? 1 : 0);
            // Saving right away writes the setting out instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }
    }

    private HumanPhotonVoice myHumanPhotonVoice;

    private List<HumanPhotonVoice> humanPhotonVoiceList = new List<HumanPhotonVoice>();

    /// <summary>
    /// Pressing again during a countdown restarts it at 3 instead of adding a second repeating
    /// invoke, because the old one is cancelled first.
    /// </summary>
    public void StartTransmit()
    {     
        // Lowers all game audio to a tenth while speaking; StopTransmit restores it to 1.
        AudioListener.volume = 0.1f;
        myHumanPhotonVoice.StartTransmit();
        Color color = microphone_Transmit_UISprite.color;
        color.a = 1f;
        microphone_Transmit_UISprite.color = color;
        soundRecording_UILabel.gameObject.SetActive(true);           
        transmitCountDownTime = 3;
        CancelInvoke("StopTransmit");
        // Delay 0 makes the first call immediate, showing 3; calls at 1 and 2 seconds show 2 and
        // 1, and the call at 3 seconds finds 0 and ends transmission.
        InvokeRepeating("StopTransmit", 0f, 1f);
    }

    public void StopTransmit()
    {
        // Reaching 0 cancels the repeat; the decrement below still runs once more, leaving -1
        // until StartTransmit sets it again.
        if (transmitCountDownTime == 0)
        {
            CancelInvoke("StopTransmit");
            AudioListener.volume = 1f;
            myHumanPhotonVoice.StopTransmit();
            soundRecording_UILabel.gameObject.SetActive(false);
            Color color = microphone_Transmit_UISprite.color;
            color.a = 0.5f;
            microphone_Transmit_UISprite.color = color;
        }
        else
        {
            // The English countdown text is used only when Localization reports English; every
            // other language gets the Chinese text.
            if (Localization.language == "English") soundRecording_UILabel.text = transmitCountDownTime + "s stop";
            else soundRecording_UILabel.text = transmitCountDownTime + "秒后停止录音";
        }     
        transmitCountDownTime--;
    }

    void Start()
    {
        Initialized();
    }

    void Initialized()
    {
        // The cast expects the room to carry an IsSingle property holding a bool; when it is true
        // no voice connection is made.
        if (!(bool)PhotonNetwork.room.CustomProperties["IsSingle"])
        {
            Debug.Log("连接Voice");
            // Connect is called if the client is not connected, not ready, or in any state other
            // than Joining.
            if (!PhotonVoiceNetwork.Client.IsConnected || !PhotonVoiceNetwork.Client.IsConnectedAndReady ||PhotonVoiceNetwork.Client.State != ExitGames.Client.Photon.LoadBalancing.ClientState.Joining)
            {
                Debug.Log(PhotonVoiceNetwork.Client.IsConnectedAndReady + "   " + PhotonVoiceNetwork.Client.State);
                // Transmission is manual through StartTransmit, so automatic transmit is switched
                // off before connecting.
                PhotonVoiceSettings.Instance.AutoTransmit = false;
                PhotonVoiceSettings.Instance.DebugInfo = false;
                PhotonVoiceNetwork.Connect();
            }
            // Applies the stored mute choice to the buttons and any voices already registered.
            SetMicrophone_Mute(Microphone_Mute);
            // Check repeats the connection test every 15 seconds, first running 15 seconds after
            // start.
            InvokeRepeating("Check", 15f, 15f); 
        }
        
    }

    void Check()
    {
        if (!PhotonVoiceNetwork.Client.IsConnected || !PhotonVoiceNetwork.Client.IsConnectedAndReady || PhotonVoiceNetwork.Client.State != ExitGames.Client.Photon.LoadBalancing.ClientState.Joining)
        {
            PhotonVoiceNetwork.Connect();
        }   
    }

    /// <summary>
    /// Called for each voice as it appears; the one flagged isMine becomes the local transmitter,
    /// and every voice gets the current mute setting at once.
    /// </summary>
    public void Login(HumanPhotonVoice _humanPhotonVoice, bool isMine)
    {
        humanPhotonVoiceList.Add(_humanPhotonVoice);
        if (isMine) myHumanPhotonVoice = _humanPhotonVoice;
        _humanPhotonVoice.Mute(Microphone_Mute);
    }

    public void Microphone_Mute_Switch()
    {
        if (Microphone_Mute) SetMicrophone_Mute(false);
        else SetMicrophone_Mute(true);
    }

    /// <summary>
    /// Stores the choice, then restyles the mute button (full alpha unmuted, half alpha muted),
    /// shows the transmit button only when unmuted, stops local transmission either way and passes
    /// the setting to each registered voice.
    /// </summary>
    void SetMicrophone_Mute(bool b)
    {
        Microphone_Mute = b;
        if (!b)
        {
            microphone_Mute_UIButton.defaultColor = new Color(1f, 1f, 1f, 1f); 
            microphone_Mute_UIButton.disabledColor = new Color(1f, 1f, 1f, 1f);
            microphone_Transmit.SetActive(true);
            if (myHumanPhotonVoice) myHumanPhotonVoice.StopTransmit();
        }
        else
        {
            microphone_Mute_UIButton.defaultColor = new Color(1f, 1f, 1f, 0.5f);
            microphone_Mute_UIButton.disabledColor = new Color(1f, 1f, 1f, 0.5f);
            microphone_Transmit.SetActive(false);        
            if (myHumanPhotonVoice) myHumanPhotonVoice.StopTransmit();
        }

        for (int i = 0; i < humanPhotonVoiceList.Count; i++)
        {
            // Null entries are skipped rather than removed, so they stay in the list.
            if(humanPhotonVoiceList[i] != null)humanPhotonVoiceList[i].Mute(b);
        }
    }

}
