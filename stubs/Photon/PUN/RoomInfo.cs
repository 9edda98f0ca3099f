// Stand-in for PUN's RoomInfo: a room as the lobby lists it (only the properties listed for the lobby).
using ExitGames.Client.Photon;

public class RoomInfo
{
    protected string name;
    protected Hashtable customProperties = new Hashtable();
    protected byte maxPlayers;
    protected int playerCount;
    protected bool isOpen = true;
    protected bool isVisible = true;

    protected RoomInfo(string roomName)
    {
        name = roomName;
    }

    internal RoomInfo(string roomName, Hashtable properties, byte max, int count, bool open, bool visible)
    {
        name = roomName;
        customProperties = properties;
        maxPlayers = max;
        playerCount = count;
        isOpen = open;
        isVisible = visible;
    }

    public string Name
    {
        get { return name; }
    }

    public Hashtable CustomProperties
    {
        get { return customProperties; }
    }

    public byte MaxPlayers
    {
        get { return maxPlayers; }
    }

    public int PlayerCount
    {
        get { return playerCount; }
    }

    public bool IsOpen
    {
        get { return isOpen; }
    }

    public bool IsVisible
    {
        get { return isVisible; }
    }
}
