// Stand-in for PUN's ServerSettings and NetworkingPeer: the app ids and name server host the scripts set (the in-process server ignores them).
public class ServerSettings
{
    public string AppID = string.Empty;
    public string ChatAppID = string.Empty;
}

public class NetworkingPeer
{
    public string NameServerHost = "ns.exitgames.com";
}
