// Stand-in for PUN's PhotonNetwork: an in-process cloud with one local player (connect, lobby, rooms, instantiate, events), its callbacks sent by name on a later frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PhotonNetwork
{
    public const int MAX_VIEW_IDS = 1000;

    public delegate void EventCallback(byte eventCode, object content, int senderId);

    public static EventCallback OnEventCall;
    /// <summary>
    /// Read by nothing here; PUN filters its log output with it.
    /// </summary>
    public static PhotonLogLevel logLevel;
    public static bool autoJoinLobby;
    public static bool automaticallySyncScene;
    /// <summary>
    /// Read by nothing here: leaving a room destroys no instantiated objects, which PUN destroys
    /// locally on leaving while this is set.
    /// </summary>
    public static bool autoCleanUpPlayerObjects;
    /// <summary>
    /// QuickResends and MaxResendsBeforeDisconnect are plain fields read by nothing here; PUN
    /// passes them to its peer's resend handling.
    /// </summary>
    public static int QuickResends;
    public static int MaxResendsBeforeDisconnect;
    public static ServerSettings PhotonServerSettings;
    public static NetworkingPeer networkingPeer;
    /// <summary>
    /// Never read by this stub; PUN authenticates with it when connecting.
    /// </summary>
    public static AuthenticationValues AuthValues;

    private struct Pending
    {
        public int frame;
        public int epoch;
        public Action action;
    }

    private static PhotonPlayer localPlayer;
    private static bool offline;
    private static bool isConnected;
    private static bool connecting;
    private static bool busy;
    private static bool insideLobby;
    private static Room currentRoom;
    private static TypedLobby currentLobby;
    private static Dictionary<string, Room> rooms;
    private static Dictionary<int, PhotonView> views;
    private static int lastSubId;
    private static List<Pending> queue;
    private static int epoch;
    private static PhotonHandler handler;
    internal static string region;

    private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> callbacksByType = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    static PhotonNetwork()
    {
        Reset();
        UnityEngine.Engine.Resetting += Reset;
    }

    private static void Reset()
    {
        OnEventCall = null;
        logLevel = PhotonLogLevel.ErrorsOnly;
        autoJoinLobby = true;
        automaticallySyncScene = false;
        autoCleanUpPlayerObjects = true;
        QuickResends = 0;
        MaxResendsBeforeDisconnect = 7;
        PhotonServerSettings = new ServerSettings();
        networkingPeer = new NetworkingPeer();
        AuthValues = null;
        Friends = null;
        localPlayer = new PhotonPlayer(-1);
        offline = false;
        isConnected = false;
        connecting = false;
        busy = false;
        insideLobby = false;
        currentRoom = null;
        currentLobby = new TypedLobby();
        rooms = new Dictionary<string, Room>();
        views = new Dictionary<int, PhotonView>();
        lastSubId = 0;
        queue = new List<Pending>();
        epoch++;
        handler = null;
        region = null;
    }

    public static List<FriendInfo> Friends { get; private set; }

    /// <summary>
    /// Server time: the simulated clock, which runs on while the game's time scale is 0.
    /// </summary>
    public static double time
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static int ServerTimestamp
    {
        get { return (int)(time * 1000); }
    }

    public static bool connected
    {
        get { return offline || isConnected; }
    }

    public static bool offlineMode
    {
        get { return offline; }
        set
        {
            if (value == offline || (value && (isConnected || connecting)))
            {
                return;
            }
            offline = value;
            busy = false;
            LeaveCurrentRoom();
            epoch++;
            if (value)
            {
                // Offline mode begins at once, but OnConnectedToMaster comes on a later frame; PUN
                // sends it during the assignment itself.
                Enqueue(delegate { SendMonoMessage("OnConnectedToMaster"); });
            }
        }
    }

    public static PhotonPlayer player
    {
        get { return localPlayer; }
    }

    public static string playerName
    {
        get { return localPlayer.NickName; }
        set { localPlayer.NickName = value; }
    }

    public static Room room
    {
        get { return currentRoom; }
    }

    public static TypedLobby lobby
    {
        get { return currentLobby; }
    }

    /// <summary>
    /// The only player of its room is its master client; offline, this player always is.
    /// </summary>
    public static bool isMasterClient
    {
        get { return offline || currentRoom != null; }
    }

    public static PhotonPlayer masterClient
    {
        get { return isMasterClient ? localPlayer : null; }
    }

    private static bool OnMaster
    {
        get { return isConnected && !connecting && !busy && currentRoom == null; }
    }

    /// <summary>
    /// Address, port, appID and gameVersion are ignored: no server is contacted and the connection
    /// is made on a later frame.
    /// </summary>
    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
    {
        return BeginConnect(null);
    }

    /// <summary>
    /// gameVersion is ignored; the region name is only stored.
    /// </summary>
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        return BeginConnect(region.ToString());
    }

    private static bool BeginConnect(string regionName)
    {
        if (offline || isConnected || connecting)
        {
            return false;
        }
        connecting = true;
        Enqueue(delegate
        {
            connecting = false;
            isConnected = true;
            region = regionName;
            SendMonoMessage("OnConnectedToPhoton");
            ArriveOnMaster();
        });
        return true;
    }

    /// <summary>
    /// On the master server: joins the last lobby when autoJoinLobby is set, else reports
    /// OnConnectedToMaster.
    /// </summary>
    private static void ArriveOnMaster()
    {
        if (autoJoinLobby)
        {
            insideLobby = true;
            SendMonoMessage("OnJoinedLobby");
            SendMonoMessage("OnReceivedRoomListUpdate");
        }
        else
        {
            SendMonoMessage("OnConnectedToMaster");
        }
    }

    public static void Disconnect()
    {
        if (!offline && !isConnected && !connecting)
        {
            return;
        }
        bool wasInRoom = currentRoom != null;
        bool wasInLobby = insideLobby;
        LeaveCurrentRoom();
        offline = false;
        isConnected = false;
        connecting = false;
        busy = false;
        insideLobby = false;
        epoch++;
        Enqueue(delegate
        {
            if (wasInRoom)
            {
                SendMonoMessage("OnLeftRoom");
            }
            if (wasInLobby)
            {
                SendMonoMessage("OnLeftLobby");
            }
            SendMonoMessage("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (offline || !OnMaster)
        {
            return false;
        }
        currentLobby = typedLobby ?? new TypedLobby();
        Enqueue(delegate
        {
            insideLobby = true;
            SendMonoMessage("OnJoinedLobby");
            SendMonoMessage("OnReceivedRoomListUpdate");
        });
        return true;
    }

    /// <summary>
    /// The visible rooms of the current lobby, each with only its lobby-listed properties; empty
    /// outside a lobby.
    /// </summary>
    public static RoomInfo[] GetRoomList()
    {
        if (offline || !insideLobby)
        {
            return new RoomInfo[0];
        }
        List<RoomInfo> list = new List<RoomInfo>();
        foreach (Room r in rooms.Values)
        {
            if (r.IsVisible && r.Lobby.Name == currentLobby.Name && r.Lobby.Type == currentLobby.Type)
            {
                list.Add(r.ToLobbyInfo());
            }
        }
        return list.ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
    {
        // Offline, PUN enters the room and sends OnCreatedRoom and OnJoinedRoom inside this call;
        // here they arrive on a later frame, as online.
        if (offline ? (currentRoom != null || busy) : !OnMaster)
        {
            return false;
        }
        busy = true;
        string name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        TypedLobby roomLobby = typedLobby ?? currentLobby;
        Enqueue(delegate
        {
            busy = false;
            if (!offline && rooms.ContainsKey(name))
            {
                SendMonoMessage("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            Room created = new Room(name, roomOptions, roomLobby);
            created.AddExpectedUsers(expectedUsers);
            if (!offline)
            {
                rooms[name] = created;
            }
            EnterRoom(created);
            SendMonoMessage("OnCreatedRoom");
            SendMonoMessage("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName, string[] expectedUsers = null)
    {
        if (string.IsNullOrEmpty(roomName) || (offline ? (currentRoom != null || busy) : !OnMaster))
        {
            return false;
        }
        busy = true;
        Enqueue(delegate
        {
            busy = false;
            Room joined;
            // Offline the room is made on a later frame too; PUN enters it and sends OnJoinedRoom
            // inside the JoinRoom call.
            if (offline)
            {
                joined = new Room(roomName, null, currentLobby);
            }
            else if (!rooms.TryGetValue(roomName, out joined))
            {
                SendMonoMessage("OnPhotonJoinRoomFailed", new object[] { (short)32758, "Game does not exist" });
                return;
            }
            else if (!joined.IsOpen)
            {
                SendMonoMessage("OnPhotonJoinRoomFailed", new object[] { (short)32764, "Game closed" });
                return;
            }
            else if (joined.MaxPlayers > 0 && joined.PlayerCount >= joined.MaxPlayers)
            {
                SendMonoMessage("OnPhotonJoinRoomFailed", new object[] { (short)32765, "Game full" });
                return;
            }
            joined.AddExpectedUsers(expectedUsers);
            EnterRoom(joined);
            SendMonoMessage("OnJoinedRoom");
        });
        return true;
    }

    private static void EnterRoom(Room target)
    {
        insideLobby = false;
        localPlayer.ID = 1;
        target.AddPlayer(localPlayer);
        currentRoom = target;
    }

    /// <summary>
    /// Leaves the room on a later frame (OnLeftRoom), and on the frame after that is back on the
    /// master server (and in the last lobby when autoJoinLobby is set).
    /// </summary>
    public static bool LeaveRoom()
    {
        if (currentRoom == null || busy)
        {
            return false;
        }
        busy = true;
        Enqueue(delegate
        {
            int leftEpoch = epoch;
            LeaveCurrentRoom();
            // Offline, PUN sends OnLeftRoom inside the LeaveRoom call rather than on a later
            // frame.
            if (offline)
            {
                busy = false;
            }
            SendMonoMessage("OnLeftRoom");
            if (!offline && epoch == leftEpoch)
            {
                Enqueue(delegate
                {
                    busy = false;
                    ArriveOnMaster();
                });
            }
        });
        return true;
    }

    private static void LeaveCurrentRoom()
    {
        if (currentRoom == null)
        {
            return;
        }
        currentRoom.RemovePlayer(localPlayer);
        Room stored;
        if (currentRoom.PlayerCount == 0 && rooms.TryGetValue(currentRoom.Name, out stored) && stored == currentRoom)
        {
            rooms.Remove(currentRoom.Name);
        }
        currentRoom = null;
        localPlayer.ID = -1;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        return isMasterClient && masterClientPlayer != null && masterClientPlayer.ID == localPlayer.ID;
    }

    /// <summary>
    /// The master client asks a player to leave; the only player here is this one, which then
    /// leaves its room.
    /// </summary>
    public static bool CloseConnection(PhotonPlayer kickPlayer)
    {
        if (!connected || !isMasterClient || kickPlayer == null)
        {
            return false;
        }
        if (kickPlayer.ID == localPlayer.ID)
        {
            Enqueue(delegate { LeaveRoom(); });
        }
        return true;
    }

    /// <summary>
    /// Reports every friend offline through OnUpdatedFriendList on a later frame.
    /// </summary>
    public static bool FindFriends(string[] friendsToFind)
    {
        if (offline || !OnMaster || friendsToFind == null || friendsToFind.Length == 0)
        {
            return false;
        }
        string[] ids = (string[])friendsToFind.Clone();
        Enqueue(delegate
        {
            List<FriendInfo> found = new List<FriendInfo>();
            for (int i = 0; i < ids.Length; i++)
            {
                found.Add(new FriendInfo { UserId = ids[i], IsOnline = false, Room = string.Empty });
            }
            Friends = found;
            SendMonoMessage("OnUpdatedFriendList");
        });
        return true;
    }

    /// <summary>
    /// Empty: the clock needs no sync here, unlike PUN, which asks the server for its time.
    /// </summary>
    public static void FetchServerTimestamp()
    {
    }

    /// <summary>
    /// Empty: nothing is buffered, unlike PUN, which sends its queued operations at once.
    /// </summary>
    public static void SendOutgoingCommands()
    {
    }

    /// <summary>
    /// Fixed 0; PUN returns the measured round-trip time in milliseconds.
    /// </summary>
    public static int GetPing()
    {
        return 0;
    }

    /// <summary>
    /// Only loads the scene: automaticallySyncScene is ignored, so no room property is set, and the
    /// message queue is not paused as PUN does.
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// Builds the prefab Resources.Load gives for the name, with a PhotonView (added to the prefab
    /// if it has none) owned by this player under a fresh view id. Null outside a room.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
    {
        if (currentRoom == null)
        {
            return null;
        }
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView>(true);
        // PUN logs an error and returns null for a prefab without a PhotonView.
        if (prefabViews.Length == 0)
        {
            prefabViews = new PhotonView[] { prefab.AddComponent<PhotonView>() };
        }
        for (int i = 0; i < prefabViews.Length; i++)
        {
            prefabViews[i].viewID = AllocateViewId();
            prefabViews[i].instantiationData = data;
        }
        // No OnPhotonInstantiate message reaches the new object's scripts, unlike PUN, and group
        // is ignored.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        for (int i = 0; i < prefabViews.Length; i++)
        {
            prefabViews[i].viewID = 0;
            prefabViews[i].instantiationData = null;
        }
        return go;
    }

    /// <summary>
    /// Destroys any object, even one without a PhotonView, and checks no ownership; PUN refuses
    /// both cases with an error.
    /// </summary>
    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null)
        {
            return;
        }
        PhotonView[] targetViews = targetGo.GetComponentsInChildren<PhotonView>(true);
        for (int i = 0; i < targetViews.Length; i++)
        {
            UnregisterView(targetViews[i]);
        }
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>
    /// Reaches OnEventCall at once when this player is one of the target actors; with no target
    /// actors an event goes to the others only, so nobody here gets it.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (currentRoom == null || eventCode >= 200)
        {
            return false;
        }
        if (options != null && options.TargetActors != null && Array.IndexOf(options.TargetActors, localPlayer.ID) >= 0 && OnEventCall != null)
        {
            OnEventCall(eventCode, eventContent, localPlayer.ID);
        }
        return true;
    }

    private static int AllocateViewId()
    {
        for (int tries = 0; tries < MAX_VIEW_IDS - 1; tries++)
        {
            lastSubId = lastSubId % (MAX_VIEW_IDS - 1) + 1;
            int id = localPlayer.ID * MAX_VIEW_IDS + lastSubId;
            if (!views.ContainsKey(id))
            {
                return id;
            }
        }
        throw new InvalidOperationException("AllocateViewID() failed: player " + localPlayer.ID + " is out of view ids.");
    }

    internal static void RegisterView(PhotonView view)
    {
        if (view.viewID != 0)
        {
            views[view.viewID] = view;
        }
    }

    internal static void UnregisterView(PhotonView view)
    {
        PhotonView stored;
        if (views.TryGetValue(view.viewID, out stored) && ReferenceEquals(stored, view))
        {
            views.Remove(view.viewID);
        }
    }

    internal static PhotonView FindView(int viewID)
    {
        PhotonView view;
        if (views.TryGetValue(viewID, out view) && view != null)
        {
            return view;
        }
        return null;
    }

    internal static PhotonPlayer FindPlayer(int id)
    {
        if (id != 0 && currentRoom != null && id == localPlayer.ID)
        {
            return localPlayer;
        }
        return null;
    }

    internal static void Enqueue(Action action)
    {
        if (handler == null)
        {
            GameObject go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
        queue.Add(new Pending { frame = Time.frameCount, epoch = epoch, action = action });
    }

    /// <summary>
    /// Runs what was queued on an earlier frame, skipping what a disconnect or reset made stale.
    /// </summary>
    internal static void DispatchQueue()
    {
        int frame = Time.frameCount;
        int count = 0;
        while (count < queue.Count && queue[count].frame < frame)
        {
            count++;
        }
        if (count == 0)
        {
            return;
        }
        List<Pending> due = queue.GetRange(0, count);
        queue.RemoveRange(0, count);
        ExceptionDispatchInfo first = null;
        for (int i = 0; i < due.Count; i++)
        {
            if (due[i].epoch != epoch)
            {
                continue;
            }
            try
            {
                due[i].action();
            }
            catch (Exception e)
            {
                if (first == null)
                {
                    first = ExceptionDispatchInfo.Capture(e);
                }
            }
        }
        if (first != null)
        {
            first.Throw();
        }
    }

    /// <summary>
    /// Calls the method of that name, public or private, on every active MonoBehaviour that has
    /// one, as PUN sends its callbacks.
    /// </summary>
    internal static void SendMonoMessage(string methodName, object arg = null)
    {
        UnityEngine.MonoBehaviour[] behaviours = UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>();
        ExceptionDispatchInfo first = null;
        for (int i = 0; i < behaviours.Length; i++)
        {
            UnityEngine.MonoBehaviour behaviour = behaviours[i];
            if (behaviour == null)
            {
                continue;
            }
            MethodInfo method = FindCallback(behaviour.GetType(), methodName);
            if (method == null)
            {
                continue;
            }
            object[] args = null;
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                if (arg == null ? type.IsValueType : !type.IsInstanceOfType(arg))
                {
                    continue;
                }
                args = new object[] { arg };
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                if (first == null)
                {
                    first = ExceptionDispatchInfo.Capture(e.InnerException);
                }
            }
        }
        if (first != null)
        {
            first.Throw();
        }
    }

    private static MethodInfo FindCallback(Type type, string methodName)
    {
        Dictionary<string, MethodInfo> byName;
        if (!callbacksByType.TryGetValue(type, out byName))
        {
            byName = new Dictionary<string, MethodInfo>();
            callbacksByType[type] = byName;
        }
        MethodInfo found;
        if (byName.TryGetValue(methodName, out found))
        {
            return found;
        }
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour) && found == null; t = t.BaseType)
        {
            foreach (MethodInfo method in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name == methodName && method.GetParameters().Length <= 1)
                {
                    found = method;
                    break;
                }
            }
        }
        byName[methodName] = found;
        return found;
    }
}
