// Stand-in for PUN's RoomOptions: the settings CreateRoom gives a new room.
using ExitGames.Client.Photon;

public class RoomOptions
{
    public byte maxPlayers;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}
