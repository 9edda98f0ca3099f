/*
 * Runs as a singleton that survives scene loads, and its Update pumps the chat client, so every
 * listener callback below fires from inside Client.Service. Channel names and friends can be set
 * while offline; OnConnected then subscribes to the stored channels and registers all saved
 * friends, and the subscribe helpers skip the server while disconnected. Public and private
 * messages both pass through HandleMessage, which picks a handler by command and looks up the menu
 * that handles it in the current scene. Party messages go to the party menu in the main menu and
 * to GameTeamMatchSystem in a match. Friend statuses are cached by user ID, so a friend list
 * reloaded from PlayerPrefs keeps them.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;
using UnityEngine;

/// <summary>
/// Owns the chat client: connects with the player's network ID, keeps the room, team and army
/// group channels, keeps the friend list (saved in PlayerPrefs "FriendList" as "id|name" entries
/// separated by ';') and hands every message that arrives to the script that handles it.
/// Messages are strings that start with a "#Command", then fields separated by '/' ("#Message"
/// uses '|').
/// </summary>
public class ChatHandler : MonoBehaviour, IChatClientListener
{
    /// <summary>
    /// One friend-list entry; Status is the last chat status number seen for Id, and 0 when none
    /// has arrived.
    /// </summary>
    public class Friend
    {
        public string Id;
        public string Name;
        public int Status;
    }

    /// <summary>
    /// Channel every main menu client joins; friend searches are published here.
    /// </summary>
    private const string MainMenuChannelName = "MainMenu";

    // Status numbers as FriendsListMenu reads them.
    private const int StatusOnline = 2;
    private const int StatusPlaying = 6;

    private static ChatHandler m_Instance;

    /// <summary>
    /// Created on first use and kept across scenes, so menus can use it from their Awake.
    /// </summary>
    public static ChatHandler Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // AddComponent runs the new object's Awake at once, so it sets m_Instance, keeps
                // the object across scenes and builds the ChatClient before this assignment.
                GameObject go = new GameObject("ChatHandler");
                m_Instance = go.AddComponent<ChatHandler>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Built in Awake with this object as listener; it stays null on a duplicate that destroys
    /// itself, which is why Update and OnDestroy test it.
    /// </summary>
    public ChatClient Client;

    /// <summary>
    /// An empty string means no channel of that kind; OnConnected and SetStatus test for it with
    /// string.Empty.
    /// </summary>
    public string RoomChannelName = string.Empty;
    public string TeamChannelName = string.Empty;
    public string ArmyGroupChannelName = string.Empty;

    /// <summary>
    /// Set by OnConnected and cleared by OnDisconnected; the helpers that may run while the player
    /// is offline check it before they reach the server.
    /// </summary>
    private bool isConnected;

    /// <summary>
    /// friendList caches the parsed PlayerPrefs string and savedFriendList holds the string it came
    /// from, so GetFriendList parses again only when the stored value changes.
    /// </summary>
    private List<Friend> friendList = new List<Friend>();
    private string savedFriendList;
    /// <summary>
    /// Last status per user ID from OnStatusUpdate, kept apart from friendList so statuses outlive
    /// a reparse and apply to friends added later.
    /// </summary>
    private Dictionary<string, int> friendStatuses = new Dictionary<string, int>();

    /// <summary>
    /// A second ChatHandler, such as one placed in a loaded scene, destroys its own GameObject and
    /// leaves the first in place; only the surviving instance owns a ChatClient.
    /// </summary>
    void Awake()
    {
        if (m_Instance != null && m_Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_Instance = this;
        DontDestroyOnLoad(gameObject);
        Client = new ChatClient(this);
    }

    /// <summary>
    /// Service has to run every frame for the client to send, receive and fire the callbacks below.
    /// </summary>
    void Update()
    {
        if (Client != null)
        {
            Client.Service();
        }
    }

    /// <summary>
    /// Only the live instance disconnects, so a destroyed duplicate does not end the shared
    /// connection.
    /// </summary>
    void OnDestroy()
    {
        if (m_Instance == this && Client != null)
        {
            Client.Disconnect();
        }
    }

    /// <summary>
    /// The player's network ID is the chat user ID, the same ID that senders and friend entries use
    /// below; isConnected turns true only later, in OnConnected.
    /// </summary>
    public void Connect()
    {
        Client.Connect(PhotonNetwork.PhotonServerSettings.ChatAppID, "1", new AuthenticationValues(PlayerInformation.GetPlayerNetworkID()));
    }

    public bool IsConnected()
    {
        return isConnected;
    }

    /// <summary>
    /// Leaves the previous room channel first, so at most one is stored. SetStatus runs in
    /// LeaveRoomChannels and again here, so the status ends as playing for a non-empty name and
    /// stays online for an empty one.
    /// </summary>
    public void JoinRoomChannel(string channelName)
    {
        LeaveRoomChannels();
        RoomChannelName = channelName;
        Subscribe(RoomChannelName);
        SetStatus();
    }

    /// <summary>
    /// Same replace-then-join order as the room channel, with no status change; while offline the
    /// name is only stored.
    /// </summary>
    public void JoinTeamChannel(string channelName)
    {
        LeaveTeamChannels();
        TeamChannelName = channelName;
        Subscribe(TeamChannelName);
    }

    public void JoinArmyGroupChannel(string channelName)
    {
        LeaveArmyGroupChannels();
        ArmyGroupChannelName = channelName;
        Subscribe(ArmyGroupChannelName);
    }

    /// <summary>
    /// With no room channel set, Unsubscribe sends nothing and only the status is set back to
    /// online.
    /// </summary>
    public void LeaveRoomChannels()
    {
        Unsubscribe(RoomChannelName);
        RoomChannelName = string.Empty;
        SetStatus();
    }

    public void LeaveTeamChannels()
    {
        Unsubscribe(TeamChannelName);
        TeamChannelName = string.Empty;
    }

    public void LeaveArmyGroupChannels()
    {
        Unsubscribe(ArmyGroupChannelName);
        ArmyGroupChannelName = string.Empty;
    }

    void Subscribe(string channelName)
    {
        // Channels chosen while disconnected are joined in OnConnected.
        if (isConnected && !string.IsNullOrEmpty(channelName))
        {
            Client.Subscribe(new string[] { channelName });
        }
    }

    /// <summary>
    /// While offline nothing is sent, but the callers still clear the stored name, so OnConnected
    /// won't rejoin that channel.
    /// </summary>
    void Unsubscribe(string channelName)
    {
        if (isConnected && !string.IsNullOrEmpty(channelName))
        {
            Client.Unsubscribe(new string[] { channelName });
        }
    }

    /// <summary>
    /// Friends see this player as playing while it is in a match room, otherwise as online. The
    /// status message carries the player's name so friends see a new name.
    /// </summary>
    void SetStatus()
    {
        if (isConnected)
        {
            // The last argument is skipMessage; false sends the name along with the status number.
            Client.SetOnlineStatus(RoomChannelName != string.Empty ? StatusPlaying : StatusOnline, PlayerInformation.MyName, false);
        }
    }

    //----------Friends----------

    public List<Friend> GetFriendList()
    {
        // Parses again only when the stored string differs from the one last parsed, so repeated
        // calls reuse friendList and keep edits made through it.
        string saved = PlayerPrefs.GetString("FriendList", string.Empty);
        if (saved != savedFriendList)
        {
            savedFriendList = saved;
            friendList.Clear();
            // Example: "a|Ann;b" gives friend a named Ann and friend b named b, because an entry
            // without '|' uses its ID as the name; blank entries, such as after a trailing ';',
            // are skipped.
            string[] entries = saved.Split(';');
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i].Trim() != string.Empty)
                {
                    string[] fields = entries[i].Trim().Split('|');
                    Friend friend = new Friend();
                    friend.Id = fields[0];
                    friend.Name = fields.Length > 1 ? fields[1] : fields[0];
                    // A reparse makes new Friend objects, so the last known status is copied in
                    // from the cache.
                    friendStatuses.TryGetValue(friend.Id, out friend.Status);
                    friendList.Add(friend);
                }
            }
        }
        // Callers get the cached list itself, so RemoveFriend edits it in place before saving.
        return friendList;
    }

    public int FriendsCount()
    {
        return GetFriendList().Count;
    }

    /// <summary>
    /// Reaching the limit already counts: with a limit of 50, a list of 50 friends returns true.
    /// </summary>
    public bool IsOverFriendsCountLimit()
    {
        return FriendsCount() >= GameCommonProperties.FriendsCountLimit;
    }

    public bool IsFriend(string id)
    {
        List<Friend> friends = GetFriendList();
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i].Id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Duplicates are ignored. IsFriend refreshes the cache first, so the new friend is appended to
    /// the current list and saved, which also flags the list for upload. The server learns of the
    /// friend now only when connected, otherwise in OnConnected.
    /// </summary>
    public void AddFriend(string id, string name)
    {
        if (IsFriend(id))
        {
            return;
        }
        Friend friend = new Friend();
        friend.Id = id;
        friend.Name = name;
        friendStatuses.TryGetValue(id, out friend.Status);
        friendList.Add(friend);
        SaveFriendList();
        if (isConnected)
        {
            Client.AddFriends(new string[] { id });
        }
    }

    /// <summary>
    /// Walks backwards so RemoveAt doesn't skip entries, and removes every copy of the ID; the list
    /// is saved even when nothing matched.
    /// </summary>
    public void RemoveFriend(string id)
    {
        List<Friend> friends = GetFriendList();
        for (int i = friends.Count - 1; i >= 0; i--)
        {
            if (friends[i].Id == id)
            {
                friends.RemoveAt(i);
            }
        }
        SaveFriendList();
        if (isConnected)
        {
            Client.RemoveFriends(new string[] { id });
        }
    }

    /// <summary>
    /// Writes the same "id|name;id|name" form GetFriendList reads and records it as already parsed,
    /// so the next GetFriendList keeps the cache instead of parsing again.
    /// </summary>
    void SaveFriendList()
    {
        string saved = string.Empty;
        for (int i = 0; i < friendList.Count; i++)
        {
            if (i > 0)
            {
                saved += ";";
            }
            saved += friendList[i].Id + "|" + friendList[i].Name;
        }
        savedFriendList = saved;
        PlayerPrefs.SetString("FriendList", saved);
        PlayerPrefs.Save();
        UploadPlayerDataSystem.needUploadFriendList = true;
    }

    /// <summary>
    /// Sends a friend request. Returns 0 for an empty id, 1 when already a friend, 2 when sent and 3
    /// when it can't be sent.
    /// </summary>
    public int FriendRequests(string id)
    {
        if (id == null || id.Trim() == string.Empty)
        {
            return 0;
        }
        id = id.Trim();
        if (IsFriend(id))
        {
            return 1;
        }
        // Result 3 covers both being offline and sending a request to oneself.
        if (!isConnected || id == PlayerInformation.GetPlayerNetworkID())
        {
            return 3;
        }
        // The request carries this player's ID and name as fields 1 and 2, which the receiver's
        // HandleMessage reads under #FriendRequest.
        Client.SendPrivateMessage(id, "#FriendRequest/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.MyName, false);
        return 2;
    }

    //----------Chat callbacks----------

    public void DebugReturn(DebugLevel level, string message)
    {
        // Only errors are logged; the other levels are dropped.
        if (level == DebugLevel.ERROR)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Joins the main menu channel and every stored channel in one Subscribe call, registers all
    /// saved friends so their status updates arrive, then publishes this player's status.
    /// </summary>
    public void OnConnected()
    {
        isConnected = true;

        List<string> channels = new List<string>();
        channels.Add(MainMenuChannelName);
        if (RoomChannelName != string.Empty)
        {
            channels.Add(RoomChannelName);
        }
        if (TeamChannelName != string.Empty)
        {
            channels.Add(TeamChannelName);
        }
        if (ArmyGroupChannelName != string.Empty)
        {
            channels.Add(ArmyGroupChannelName);
        }
        Client.Subscribe(channels.ToArray());

        List<Friend> friends = GetFriendList();
        if (friends.Count > 0)
        {
            string[] ids = new string[friends.Count];
            for (int i = 0; i < friends.Count; i++)
            {
                ids[i] = friends[i].Id;
            }
            Client.AddFriends(ids);
        }

        SetStatus();
    }

    /// <summary>
    /// Stored channel names and friends are kept, so the next OnConnected restores them.
    /// </summary>
    public void OnDisconnected()
    {
        isConnected = false;
    }

    /// <summary>
    /// These three callbacks are part of IChatClientListener; nothing here reacts to state changes
    /// or subscribe results.
    /// </summary>
    public void OnChatStateChange(ChatState state)
    {
    }

    public void OnSubscribed(string[] channels, bool[] results)
    {
    }

    public void OnUnsubscribed(string[] channels)
    {
    }

    /// <summary>
    /// Updates both the status cache and any matching list entry, so an open menu reading the list
    /// sees the change without a reparse.
    /// </summary>
    public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
    {
        friendStatuses[user] = status;
        List<Friend> friends = GetFriendList();
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i].Id == user)
            {
                friends[i].Status = status;
            }
        }

        // The status message is the friend's current name.
        string newName = message as string;
        if (gotMessage && !string.IsNullOrEmpty(newName))
        {
            // The name goes to FriendsListMenu as "id|name", the same form as a saved friend
            // entry.
            FriendsListMenu friendsListMenu = FindObjectOfType<FriendsListMenu>();
            if (friendsListMenu != null)
            {
                friendsListMenu.UpdateLocalPlayerName(user + "|" + newName);
            }
        }
    }

    /// <summary>
    /// senders and messages are parallel arrays; a payload that isn't a string is skipped.
    /// </summary>
    public void OnGetMessages(string channelName, string[] senders, object[] messages)
    {
        for (int i = 0; i < messages.Length; i++)
        {
            string message = messages[i] as string;
            if (message != null)
            {
                HandleMessage(senders[i], message, channelName, false);
            }
        }
    }

    /// <summary>
    /// A non-string private payload is ignored; the rest are routed like channel messages but
    /// marked private.
    /// </summary>
    public void OnPrivateMessage(string sender, object message, string channelName)
    {
        string text = message as string;
        if (text != null)
        {
            HandleMessage(sender, text, channelName, true);
        }
    }

    //----------Routing----------

    void HandleMessage(string sender, string message, string channelName, bool isPrivate)
    {
        string myID = PlayerInformation.GetPlayerNetworkID();

        // Fields are name, sender ID, team ID, army group ID and text. This is handled before the
        // self-echo check below, so the copy of a private message that returns to its sender is
        // shown as that player's own line.
        if (message.StartsWith("#Message|"))
        {
            // The text is the last field, so a '|' inside it stays in the text.
            string[] fields = message.Split(new char[] { '|' }, 6);
            if (fields.Length == 6)
            {
                ShowChatMessage(fields[1], fields[2], fields[3], fields[4], fields[5], isPrivate);
            }
            return;
        }

        // After the command the fields are positional; each case checks args.Length before
        // indexing and ignores shorter messages.
        string[] args = message.Split('/');
        string command = args[0];

        // A private message also comes back to its sender; only chat text is shown for it.
        if (isPrivate && sender == myID)
        {
            return;
        }

        switch (command)
        {
            // Each listener other than the sender replies privately when its ID or name contains
            // the query. The query is the rest of the message after "#SearchPlayer/", so a '/'
            // inside it stays part of it, and the match is case-sensitive.
            case "#SearchPlayer":
                if (args.Length >= 2 && sender != myID)
                {
                    string query = message.Substring(command.Length + 1);
                    if (query != string.Empty && (myID.Contains(query) || PlayerInformation.MyName.Contains(query)))
                    {
                        Client.SendPrivateMessage(sender, "#SearchPlayer_Reply/" + myID + "/" + PlayerInformation.MyName, false);
                    }
                }
                break;
            // Each reply adds one result to the open AddFriendMenu; with no such menu it is
            // dropped.
            case "#SearchPlayer_Reply":
                if (args.Length >= 3)
                {
                    AddFriendMenu addFriendMenu = FindObjectOfType<AddFriendMenu>();
                    if (addFriendMenu != null)
                    {
                        addFriendMenu.AddSearchFriendInfoUI(args[1], args[2]);
                    }
                }
                break;
            case "#FriendRequest":
                if (args.Length >= 3)
                {
                    FriendRequestReceived(args[1], args[2]);
                }
                break;
            // Only the exact text "True", as bool.ToString writes it, counts as accepted; anything
            // else is a decline.
            case "#FriendReply":
                if (args.Length >= 4)
                {
                    FriendReplyReceived(args[1] == "True", args[2], args[3]);
                }
                break;
            // Fields 1 to 3 go to the request window unchanged.
            case "#InviteParty_Request":
                if (args.Length >= 4)
                {
                    RequestsWindowsManager requestsWindowsManager = FindObjectOfType<RequestsWindowsManager>();
                    if (requestsWindowsManager != null)
                    {
                        requestsWindowsManager.InvitePartyRequestsWindow(args[1], args[2], args[3]);
                    }
                }
                break;
            case "#InviteParty_Reply":
            case "#JoinParty_Request":
                // Accepting an invitation asks the leader to join the party, as a match join
                // request does.
                if (args.Length >= 6)
                {
                    // Fields 1 to 5 are ID, name, character, pet and VIP level; ToInt turns a bad
                    // number into 0.
                    JoinPartyRequestReceived(args[1], args[2], ToInt(args[3]), ToInt(args[4]), ToInt(args[5]));
                }
                break;
            case "#InviteParty_Decline":
                if (args.Length >= 2)
                {
                    ShowMessageWindow(args[1] + " " + Localization.Get("declined your invitation"));
                }
                break;
            case "#JoinParty_Reply":
                if (args.Length >= 3)
                {
                    // The teammate list is the last field and may hold '/' itself.
                    string[] replyArgs = message.Split(new char[] { '/' }, 4);
                    // The sender of the reply is taken as the leader, who is sent a reject if this
                    // player already has a team.
                    JoinPartyReplyReceived(sender, replyArgs[1], replyArgs[2], replyArgs.Length > 3 ? replyArgs[3] : string.Empty);
                }
                break;
            case "#JoinParty_Reject":
                if (args.Length >= 2)
                {
                    JoinPartyRejectReceived(args[1]);
                }
                break;
            // Only a player who is in a match and not on a team reacts to another player's call
            // for members.
            case "#Party_NeedPlayer":
                if (args.Length >= 2 && args[1] != myID && PlayerInformation.MyTeamID == string.Empty && !IsInMainMenu())
                {
                    GameTeamMatchSystem gameTeamMatchSystem = FindObjectOfType<GameTeamMatchSystem>();
                    if (gameTeamMatchSystem != null)
                    {
                        gameTeamMatchSystem.GetPartyNeedPlayerMessage(args[1]);
                    }
                }
                break;
            // Both commands share one handler; the command name decides ready or not ready.
            case "#Party_PlayerReady":
            case "#Party_PlayerCancelReady":
                if (args.Length >= 2 && args[1] != myID)
                {
                    GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
                    if (gamePartyMenu != null)
                    {
                        gamePartyMenu.PlayerReady(args[1], command == "#Party_PlayerReady");
                    }
                }
                break;
            case "#Party_PlayerChangeCharacter":
                if (args.Length >= 4 && args[1] != myID)
                {
                    GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
                    if (gamePartyMenu != null)
                    {
                        gamePartyMenu.PlayerChangeCharacter(args[1], ToInt(args[2]), ToInt(args[3]));
                    }
                }
                break;
            // channelName is passed on so a match can tell a leave on this player's team channel
            // from one heard elsewhere.
            case "#LeaveParty":
                if (args.Length >= 2 && args[1] != myID)
                {
                    LeavePartyReceived(args[1], channelName);
                }
                break;
            case "#Party_LeaveRoom":
                // The leader left the battlefield room, so the party members leave it too.
                if (sender != myID)
                {
                    GameMainMenu gameMainMenu = FindObjectOfType<GameMainMenu>();
                    if (gameMainMenu != null)
                    {
                        gameMainMenu.CancelBattlefieldMode();
                    }
                }
                break;
        }
    }

    void ShowChatMessage(string senderName, string senderID, string senderTeamID, string senderArmyGroupID, string text, bool isPrivate)
    {
        // isMine compares the sender ID written in the message, not the chat sender.
        bool isMine = senderID == PlayerInformation.GetPlayerNetworkID();

        // In a match ChatSystem shows the message; in the main menu the chat panel does.
        ChatSystem chatSystem = FindObjectOfType<ChatSystem>();
        if (chatSystem != null)
        {
            // In a match a public message goes through AddMessage_Public even when this player
            // sent it; only a private one from this player shows as its own line.
            if (!isPrivate)
            {
                chatSystem.AddMessage_Public(senderName, senderID, senderTeamID, senderArmyGroupID, text);
            }
            else if (isMine)
            {
                chatSystem.AddMessage_ISay(senderName, text);
            }
            else
            {
                chatSystem.AddMessage_Private(senderName, senderID, senderTeamID, senderArmyGroupID, text);
            }
            return;
        }

        ChatMenu chatMenu = FindObjectOfType<ChatMenu>();
        if (chatMenu != null)
        {
            // In the menu panel this player's messages show as its own line whether public or
            // private, unlike the match view above.
            if (isMine)
            {
                chatMenu.AddMessage_ISay(senderName, text);
            }
            else if (isPrivate)
            {
                chatMenu.AddMessage_Private(senderName, text);
            }
            else
            {
                chatMenu.AddMessage_Public(senderName, text);
            }
        }
    }

    /// <summary>
    /// A request is shown at once where the request windows are; elsewhere it is saved and shown
    /// when the main menu opens.
    /// </summary>
    void FriendRequestReceived(string id, string name)
    {
        RequestsWindowsManager requestsWindowsManager = FindObjectOfType<RequestsWindowsManager>();
        if (requestsWindowsManager != null)
        {
            requestsWindowsManager.AddFriendRequestsWindow(id, name);
        }
        else
        {
            PlayerInformation.AddTempSaveFriendRequest(id, name);
        }
    }

    void FriendReplyReceived(bool accepted, string id, string name)
    {
        // An acceptance adds the friend on this side too; the list menu is rebuilt only while its
        // panel is shown.
        if (accepted)
        {
            AddFriend(id, name);

            FriendsListMenu friendsListMenu = FindObjectOfType<FriendsListMenu>();
            if (friendsListMenu != null && friendsListMenu.uiPanel.activeSelf)
            {
                friendsListMenu.InitializedFriendsList();
            }
            ShowMessageWindow(name + " " + Localization.Get("accepted your friend request"));
        }
        else
        {
            ShowMessageWindow(name + " " + Localization.Get("declined your friend request"));
        }
    }

    /// <summary>
    /// The leader adds the player and replies with the team's ID, channel and teammates.
    /// </summary>
    void JoinPartyRequestReceived(string id, string name, int characterNum, int petNum, int vip)
    {
        // In a match the request goes to GameTeamMatchSystem as it is.
        if (!IsInMainMenu())
        {
            GameTeamMatchSystem gameTeamMatchSystem = FindObjectOfType<GameTeamMatchSystem>();
            if (gameTeamMatchSystem != null)
            {
                gameTeamMatchSystem.GetJoinPartyRequestMessage(id, name, characterNum, petNum, vip);
            }
            return;
        }

        // In the main menu only the leader of a team that isn't full answers, and a player already
        // on the team is not added twice; any other request gets no reply.
        if (PlayerInformation.MyTeamID != string.Empty && TeamInfosManager.IsLeader(PlayerInformation.GetPlayerNetworkID())
            && !TeamInfosManager.TeamIsFull() && !TeamInfosManager.IsMyTeam(id))
        {
            TeamInfosManager.MyTeamInfo_AddPlayer(id, name, characterNum, petNum, vip);
            // The teammate list is the last field, which the receiver splits off with a count of 4
            // so its own '/' characters survive.
            Client.SendPrivateMessage(id, "#JoinParty_Reply/" + PlayerInformation.MyTeamID + "/" + PlayerInformation.MyTeamChannel + "/" + TeamInfosManager.myTeamInfo.GetTeammateInfoListToString(), false);

            GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
            if (gamePartyMenu != null)
            {
                gamePartyMenu.UpdatePlayersStatus();
            }
        }
    }

    /// <summary>
    /// A player already in a team turns the reply down, so the leader takes the player out again.
    /// </summary>
    void JoinPartyReplyReceived(string leaderID, string teamID, string channel, string teammateInfoList)
    {
        if (PlayerInformation.MyTeamID != string.Empty)
        {
            Client.SendPrivateMessage(leaderID, "#JoinParty_Reject/" + PlayerInformation.GetPlayerNetworkID(), false);
            return;
        }

        if (!IsInMainMenu())
        {
            GameTeamMatchSystem gameTeamMatchSystem = FindObjectOfType<GameTeamMatchSystem>();
            if (gameTeamMatchSystem != null)
            {
                gameTeamMatchSystem.GetJoinPartyReplyMessage(teamID, channel, teammateInfoList);
            }
            return;
        }

        // In the main menu the player takes the team's ID and channel, joins the channel and loads
        // the teammates, and then the party menu opens.
        PlayerInformation.MyTeamID = teamID;
        PlayerInformation.MyTeamChannel = channel;
        JoinTeamChannel(channel);
        TeamInfosManager.MyTeamInfo_SyncTeamPlayerList(teammateInfoList);

        GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
        if (gamePartyMenu != null)
        {
            gamePartyMenu.OpenMenu();
            gamePartyMenu.UpdatePlayersStatus();
        }
    }

    /// <summary>
    /// Undoes the leader's earlier MyTeamInfo_AddPlayer after the joiner turned the reply down.
    /// </summary>
    void JoinPartyRejectReceived(string playerID)
    {
        if (!IsInMainMenu())
        {
            GameTeamMatchSystem gameTeamMatchSystem = FindObjectOfType<GameTeamMatchSystem>();
            if (gameTeamMatchSystem != null)
            {
                gameTeamMatchSystem.GetJoinPartyRejectMessage(playerID);
            }
            return;
        }

        TeamInfosManager.MyTeamInfo_RemovePlayer(playerID);
        GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
        if (gamePartyMenu != null)
        {
            gamePartyMenu.UpdatePlayersStatus();
        }
    }

    void LeavePartyReceived(string playerID, string channelName)
    {
        if (!IsInMainMenu())
        {
            GameTeamMatchSystem gameTeamMatchSystem = FindObjectOfType<GameTeamMatchSystem>();
            if (gameTeamMatchSystem != null)
            {
                // The notice comes on the team channel, so it is about this player's team.
                gameTeamMatchSystem.LeaveParty(playerID, channelName == TeamChannelName ? PlayerInformation.MyTeamID : string.Empty);
            }
            return;
        }

        // In the main menu the party menu drops the player from its list.
        GamePartyMenu gamePartyMenu = FindObjectOfType<GamePartyMenu>();
        if (gamePartyMenu != null)
        {
            gamePartyMenu.PlayerLeaveParty(playerID);
        }
    }

    /// <summary>
    /// Party messages go to the party menu in the main menu and to GameTeamMatchSystem in a match.
    /// </summary>
    static bool IsInMainMenu()
    {
        return GameManager.gameState == GameState.Menu;
    }

    /// <summary>
    /// The message is dropped when no MessageWindow is in the scene.
    /// </summary>
    void ShowMessageWindow(string message)
    {
        MessageWindow messageWindow = FindObjectOfType<MessageWindow>();
        if (messageWindow != null)
        {
            messageWindow.ShowMessage(message);
        }
    }

    /// <summary>
    /// Returns 0 for text that isn't a whole number, since TryParse leaves the result at 0 when it
    /// fails.
    /// </summary>
    static int ToInt(string value)
    {
        int result;
        int.TryParse(value, out result);
        return result;
    }
}
