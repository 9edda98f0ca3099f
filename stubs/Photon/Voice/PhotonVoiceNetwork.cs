// Stand-in for Photon Voice's PhotonVoiceNetwork and its client (UnityVoiceFrontend): connecting succeeds at once, audio groups are held, nothing is sent or played.
using ExitGames.Client.Photon.LoadBalancing;

public static class PhotonVoiceNetwork
{
    private static UnityVoiceFrontend client;

    static PhotonVoiceNetwork()
    {
        Reset();
        UnityEngine.Engine.Resetting += Reset;
    }

    private static void Reset()
    {
        client = new UnityVoiceFrontend();
    }

    public static UnityVoiceFrontend Client
    {
        get { return client; }
    }

    public static bool Connect()
    {
        client.State = ClientState.Joined;
        client.CloudRegion = PhotonNetwork.region;
        return true;
    }

    public static void Disconnect()
    {
        client.State = ClientState.Disconnected;
    }
}

public class UnityVoiceFrontend
{
    public byte GlobalAudioGroup { get; set; }

    public string CloudRegion { get; internal set; }

    public ClientState State { get; internal set; }

    public bool IsConnected
    {
        get { return State == ClientState.Joined; }
    }

    public bool IsConnectedAndReady
    {
        get { return State == ClientState.Joined; }
    }

    public bool ChangeAudioGroups(byte[] groupsToRemove, byte[] groupsToAdd)
    {
        // The groups passed in are ignored here and the result only reflects the connection state,
        // whereas the real client sends the interest-group change to the server.
        return IsConnectedAndReady;
    }
}
