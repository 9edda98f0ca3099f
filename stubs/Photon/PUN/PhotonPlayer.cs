// Stand-in for PUN's PhotonPlayer: the one local player of this in-process cloud (actor 1 in a room, -1 outside).
public class PhotonPlayer
{
    private int actorId;
    private string nickName = string.Empty;

    internal PhotonPlayer(int id)
    {
        actorId = id;
    }

    public int ID
    {
        get { return actorId; }
        internal set { actorId = value; }
    }

    public string NickName
    {
        get { return nickName; }
        set { nickName = value; }
    }

    /// <summary>
    /// The player with the next higher actor number in the room, wrapping around; the only player
    /// of a room is its own next. Null outside a room.
    /// </summary>
    public PhotonPlayer GetNext()
    {
        Room room = PhotonNetwork.room;
        if (room == null || !room.HasPlayer(this))
        {
            return null;
        }
        return this;
    }
}
