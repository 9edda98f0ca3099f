/*
 * Sets up per-human voice chat over the network and keeps a speaking indicator in sync. On the
 * owner, Initialized logs this voice in as local, sends a buffered RPC with the human's ID, and
 * starts a 0.5 s poll of the speaker. Every other client receives that RPC, looks the human up,
 * and keeps the voice only for someone on the same team or army group. If the needed IDs are not
 * known yet, the decision is retried every second by DelayInitializedHumanPhotonVoice.
 */
using UnityEngine;

public class HumanPhotonVoice : Photon.PunBehaviour {
    public PhotonVoiceRecorder photonVoiceRecorder;
    public PhotonVoiceSpeaker photonVoiceSpeaker;
    public AudioSource audioSource;
    private Human human;
    private TeammateManager teammateManager;
    private bool isSpeaking;

    public void Initialized(Human _human)
    {
        human = _human;
        GameObject.FindWithTag("PhotonVoiceManager").GetComponent<PhotonVoiceManager>().Login(this, human.isMine);
        teammateManager = GameObject.FindWithTag("TeammateManager").GetComponent<TeammateManager>();
        // OthersBuffered also delivers this call to players who join later, so every client runs
        // the team check for this human.
        photonView.RPC("RPCInitializedHumanPhotonVoice", PhotonTargets.OthersBuffered, human.id);
        // The guard stops a second call from stacking another repeating poll.
        if (!IsInvoking("IsSpeaking"))
        {
            InvokeRepeating("IsSpeaking", 0.5f, 0.5f);
        }
    }

    [PunRPC]
    private void RPCInitializedHumanPhotonVoice(string playerID)
    {
        human = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().FindHumanByID(playerID);
        // Empty local team or army group IDs mean the local player is not set up yet, so the
        // decision is deferred rather than made now.
        if(PlayerInformation.MyTeamID != string.Empty && PlayerInformation.MyArmyGroupID != string.Empty)
        {
            if(human != null)
            {
                if(human.teamID != string.Empty && human.armyGroupID != string.Empty)
                {
                    // A match on either ID is enough. A human on neither the same team nor the
                    // same army group has this object destroyed, so their voice is not played
                    // here.
                    if (human.teamID == PlayerInformation.MyTeamID|| human.armyGroupID == PlayerInformation.MyArmyGroupID)
                    {
                        GameObject.FindWithTag("PhotonVoiceManager").GetComponent<PhotonVoiceManager>().Login(this, false);
                        teammateManager = GameObject.FindWithTag("TeammateManager").GetComponent<TeammateManager>();
                        if (!IsInvoking("IsSpeaking"))
                        {
                            InvokeRepeating("IsSpeaking", 0.5f, 0.5f);
                        }
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    if (!IsInvoking("DelayInitializedHumanPhotonVoice"))
                    {
                        InvokeRepeating("DelayInitializedHumanPhotonVoice", 1, 1);
                    }
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (!IsInvoking("DelayInitializedHumanPhotonVoice"))
            {
                InvokeRepeating("DelayInitializedHumanPhotonVoice", 1, 1);
            }
        }
    }

    /// <summary>
    /// Runs the same check as the RPC, using the human found there, and cancels itself once voice
    /// is set up. While that human's IDs are still empty it keeps retrying each second.
    /// </summary>
    private void DelayInitializedHumanPhotonVoice()
    {
        if (PlayerInformation.MyTeamID != string.Empty && PlayerInformation.MyArmyGroupID != string.Empty)
        {
            if(human != null)
            {
                if (human.teamID != string.Empty && human.armyGroupID != string.Empty)
                {
                    if (human.teamID == PlayerInformation.MyTeamID || human.armyGroupID == PlayerInformation.MyArmyGroupID)
                    {
                        GameObject.FindWithTag("PhotonVoiceManager").GetComponent<PhotonVoiceManager>().Login(this, false);
                        teammateManager = GameObject.FindWithTag("TeammateManager").GetComponent<TeammateManager>();
                        if (!IsInvoking("IsSpeaking"))
                        {
                            InvokeRepeating("IsSpeaking", 0.5f, 0.5f);
                        }
                        CancelInvoke("DelayInitializedHumanPhotonVoice");
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void IsSpeaking()
    {
        // Only changes are reported, so the UI and TeammateManager get one call when speech starts
        // and one when it stops, noticed within 0.5 s.
        if (photonVoiceSpeaker.IsPlaying && !isSpeaking)
        {
            isSpeaking = true;
            human.humanUIs.Speaking();
            teammateManager.UpdateTeammateMicrophone(human.id, true);
        }
        else if (!photonVoiceSpeaker.IsPlaying&&isSpeaking)
        {
            isSpeaking = false;
            human.humanUIs.NoSpeaking();
            teammateManager.UpdateTeammateMicrophone(human.id, false);
        }
    }

    public void Mute(bool isMute)
    {
        // Mutes only local playback of this speaker. Transmission is controlled separately by
        // StartTransmit and StopTransmit.
        audioSource.mute = isMute;
    }

    public void StartTransmit()
    {
        photonVoiceRecorder.Transmit = true;
    }

    public void StopTransmit()
    {
        photonVoiceRecorder.Transmit = false;
    }

    public void SetTeamVoice()
    {
        // The byte cast keeps the low 8 bits of the team ID's hash, giving a group from 0 to 255.
        // Distinct team IDs can therefore end up in the same group.
        PhotonVoiceNetwork.Client.GlobalAudioGroup = (byte)PlayerInformation.MyTeamID.GetHashCode();
        PhotonVoiceNetwork.Client.ChangeAudioGroups(null, new byte[] { PhotonVoiceNetwork.Client.GlobalAudioGroup });
    }

    private void DB()
    {
        Debug.Log("GlobalAudioGroup:"+ PhotonVoiceNetwork.Client.GlobalAudioGroup + "   是否连接Voice:" + PhotonVoiceNetwork.Client.IsConnected + "   Voice是否Ready:" + PhotonVoiceNetwork.Client.IsConnectedAndReady + "   Voice State:" + PhotonVoiceNetwork.Client.State);
        Debug.Log(PhotonVoiceNetwork.Client.CloudRegion);
    }
}
