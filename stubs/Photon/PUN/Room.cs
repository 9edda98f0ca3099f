// Stand-in for PUN's Room: a room kept in this process, with its players, custom properties and expected users.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class Room : RoomInfo
{
    private readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    private readonly string[] propertiesListedInLobby;
    private string[] expectedUsers;

    internal readonly TypedLobby Lobby;

    internal Room(string roomName, RoomOptions options, TypedLobby lobby) : base(roomName)
    {
        Lobby = lobby;
        if (options != null)
        {
            maxPlayers = options.maxPlayers;
            propertiesListedInLobby = options.CustomRoomPropertiesForLobby;
            if (options.CustomRoomProperties != null)
            {
                Merge(customProperties, options.CustomRoomProperties);
            }
        }
    }

    public new bool IsOpen
    {
        get { return isOpen; }
        set { isOpen = value; }
    }

    public new bool IsVisible
    {
        get { return isVisible; }
        set { isVisible = value; }
    }

    public string[] ExpectedUsers
    {
        get { return expectedUsers; }
    }

    /// <summary>
    /// Merges the given properties into the room's (a null value removes its key) and reports the
    /// change through OnPhotonCustomRoomPropertiesChanged on a later frame.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null || propertiesToSet.Count == 0)
        {
            return;
        }
        Hashtable changed = new Hashtable();
        foreach (KeyValuePair<object, object> pair in propertiesToSet)
        {
            changed[pair.Key] = pair.Value;
        }
        // Keys of any type are merged here, whereas PUN strips the given table to its string keys
        // before merging it and sending it to the server.
        Merge(customProperties, propertiesToSet);
        if (PhotonNetwork.room == this)
        {
            PhotonNetwork.Enqueue(delegate
            {
                PhotonNetwork.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", changed);
            });
        }
    }

    public void RemoveExpectedUsers(params string[] userIds)
    {
        if (expectedUsers == null || userIds == null)
        {
            return;
        }
        List<string> left = new List<string>(expectedUsers);
        for (int i = 0; i < userIds.Length; i++)
        {
            left.Remove(userIds[i]);
        }
        expectedUsers = left.Count > 0 ? left.ToArray() : null;
    }

    internal void AddExpectedUsers(string[] userIds)
    {
        if (userIds == null || userIds.Length == 0)
        {
            return;
        }
        List<string> all = expectedUsers != null ? new List<string>(expectedUsers) : new List<string>();
        for (int i = 0; i < userIds.Length; i++)
        {
            if (!all.Contains(userIds[i]))
            {
                all.Add(userIds[i]);
            }
        }
        expectedUsers = all.ToArray();
    }

    internal bool HasPlayer(PhotonPlayer player)
    {
        return players.Contains(player);
    }

    internal void AddPlayer(PhotonPlayer player)
    {
        players.Add(player);
        playerCount = players.Count;
    }

    internal void RemovePlayer(PhotonPlayer player)
    {
        players.Remove(player);
        playerCount = players.Count;
    }

    /// <summary>
    /// The room as the lobby lists it: only the properties named in CustomRoomPropertiesForLobby.
    /// </summary>
    internal RoomInfo ToLobbyInfo()
    {
        Hashtable listed = new Hashtable();
        if (propertiesListedInLobby != null)
        {
            for (int i = 0; i < propertiesListedInLobby.Length; i++)
            {
                object value;
                if (customProperties.TryGetValue(propertiesListedInLobby[i], out value))
                {
                    listed[propertiesListedInLobby[i]] = value;
                }
            }
        }
        return new RoomInfo(name, listed, maxPlayers, playerCount, isOpen, isVisible);
    }

    private static void Merge(Hashtable target, Hashtable source)
    {
        foreach (KeyValuePair<object, object> pair in source)
        {
            if (pair.Value == null)
            {
                target.Remove(pair.Key);
            }
            else
            {
                target[pair.Key] = pair.Value;
            }
        }
    }
}
