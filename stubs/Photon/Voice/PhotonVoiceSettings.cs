// Stand-in for Photon Voice's PhotonVoiceSettings: the settings the scripts set, held and unused.
public class PhotonVoiceSettings
{
    private static PhotonVoiceSettings instance;

    public bool AutoConnect = true;
    public bool AutoDisconnect;
    public bool AutoTransmit = true;
    public bool DebugInfo;

    static PhotonVoiceSettings()
    {
        UnityEngine.Engine.Resetting += delegate { instance = null; };
    }

    public static PhotonVoiceSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhotonVoiceSettings();
            }
            return instance;
        }
    }
}
