// Stand-in for ExitGames.Client.Photon.LoadBalancing.ClientState: the states the voice client reports.
namespace ExitGames.Client.Photon.LoadBalancing
{
    public enum ClientState
    {
        Uninitialized,
        Joining,
        Joined,
        Disconnected
    }
}
