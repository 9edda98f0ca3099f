// Stand-in for Photon Chat's ChatClient: connects at once; a message reaches this listener (on a later Service call) only when published to a channel this client joined, or sent privately to this client's own user id.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat
{
    public class ChatClient
    {
        private struct Pending
        {
            public int epoch;
            public Action action;
        }

        private readonly IChatClientListener listener;
        private readonly List<Pending> pending = new List<Pending>();
        private readonly HashSet<string> friends = new HashSet<string>();
        private int epoch;
        private int onlineStatus;
        private object onlineMessage;

        public readonly Dictionary<string, ChatChannel> PublicChannels = new Dictionary<string, ChatChannel>();
        public readonly Dictionary<string, ChatChannel> PrivateChannels = new Dictionary<string, ChatChannel>();

        /// <summary>
        /// The protocol is ignored; Photon's client opens its peer with it.
        /// </summary>
        public ChatClient(IChatClientListener listener, ConnectionProtocol protocol = ConnectionProtocol.Udp)
        {
            this.listener = listener;
            ChatRegion = "EU";
            State = ChatState.Uninitialized;
        }

        public string ChatRegion { get; set; }

        public ChatState State { get; private set; }

        public ChatDisconnectCause DisconnectedCause { get; private set; }

        public AuthenticationValues AuthValues { get; set; }

        public string UserId
        {
            get { return AuthValues != null ? AuthValues.UserId : null; }
        }

        public bool CanChat
        {
            get { return State == ChatState.ConnectedToFrontEnd; }
        }

        /// <summary>
        /// appId and appVersion are ignored and nothing is contacted: the next Service reports
        /// ConnectedToFrontEnd directly, without the name-server and authentication states Photon's
        /// client reports on the way.
        /// </summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            if (State != ChatState.Uninitialized && State != ChatState.Disconnected)
            {
                return false;
            }
            if (authValues != null)
            {
                AuthValues = authValues;
            }
            State = ChatState.ConnectingToNameServer;
            DisconnectedCause = ChatDisconnectCause.None;
            Later(delegate
            {
                State = ChatState.ConnectedToFrontEnd;
                listener.OnChatStateChange(State);
                listener.OnConnected();
            });
            return true;
        }

        /// <summary>
        /// Delivers to the listener what happened before this call.
        /// </summary>
        public void Service()
        {
            if (pending.Count == 0)
            {
                return;
            }
            List<Pending> due = new List<Pending>(pending);
            pending.Clear();
            for (int i = 0; i < due.Count; i++)
            {
                if (due[i].epoch == epoch)
                {
                    due[i].action();
                }
            }
        }

        public void Disconnect()
        {
            if (State == ChatState.Uninitialized || State == ChatState.Disconnecting || State == ChatState.Disconnected)
            {
                return;
            }
            State = ChatState.Disconnecting;
            epoch++;
            pending.Clear();
            Later(delegate
            {
                State = ChatState.Disconnected;
                PublicChannels.Clear();
                PrivateChannels.Clear();
                listener.OnChatStateChange(State);
                listener.OnDisconnected();
            });
        }

        public bool Subscribe(string[] channels)
        {
            return Subscribe(channels, 0);
        }

        /// <summary>
        /// messagesFromHistory is ignored, so no earlier messages arrive, and every channel is
        /// reported as subscribed.
        /// </summary>
        public bool Subscribe(string[] channels, int messagesFromHistory)
        {
            if (!CanChat || channels == null || channels.Length == 0)
            {
                return false;
            }
            string[] names = (string[])channels.Clone();
            Later(delegate
            {
                bool[] results = new bool[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    if (!PublicChannels.ContainsKey(names[i]))
                    {
                        PublicChannels[names[i]] = new ChatChannel(names[i]);
                    }
                    results[i] = true;
                }
                listener.OnSubscribed(names, results);
            });
            return true;
        }

        public bool Unsubscribe(string[] channels)
        {
            if (!CanChat || channels == null || channels.Length == 0)
            {
                return false;
            }
            string[] names = (string[])channels.Clone();
            Later(delegate
            {
                for (int i = 0; i < names.Length; i++)
                {
                    PublicChannels.Remove(names[i]);
                }
                listener.OnUnsubscribed(names);
            });
            return true;
        }

        public bool PublishMessage(string channelName, object message, bool forwardAsWebhook = false)
        {
            if (!CanChat || string.IsNullOrEmpty(channelName) || message == null)
            {
                return false;
            }
            string sender = UserId;
            Later(delegate
            {
                ChatChannel channel;
                if (PublicChannels.TryGetValue(channelName, out channel))
                {
                    channel.Add(sender, message);
                    listener.OnGetMessages(channelName, new string[] { sender }, new object[] { message });
                }
            });
            return true;
        }

        /// <summary>
        /// A message to another user is dropped; Photon's server also returns a sent private
        /// message to its sender through OnPrivateMessage.
        /// </summary>
        public bool SendPrivateMessage(string target, object message, bool forwardAsWebhook = false)
        {
            if (!CanChat || string.IsNullOrEmpty(target) || message == null)
            {
                return false;
            }
            string sender = UserId;
            if (target == sender)
            {
                Later(delegate
                {
                    string channelName = GetPrivateChannelNameByUser(target);
                    ChatChannel channel;
                    if (!PrivateChannels.TryGetValue(channelName, out channel))
                    {
                        channel = new ChatChannel(channelName);
                        channel.IsPrivate = true;
                        PrivateChannels[channelName] = channel;
                    }
                    channel.Add(sender, message);
                    listener.OnPrivateMessage(sender, message, channelName);
                });
            }
            return true;
        }

        public string GetPrivateChannelNameByUser(string userName)
        {
            return string.Format("{0}:{1}", UserId, userName);
        }

        /// <summary>
        /// Only stored: no server hears it and OnStatusUpdate never fires, unlike Photon, which
        /// passes the status on to friends.
        /// </summary>
        public bool SetOnlineStatus(int status, object message = null, bool skipMessage = false)
        {
            if (!CanChat)
            {
                return false;
            }
            onlineStatus = status;
            onlineMessage = message;
            return true;
        }

        /// <summary>
        /// Friends are only stored; Photon's server reports their statuses through OnStatusUpdate,
        /// which this stub never calls.
        /// </summary>
        public bool AddFriends(string[] friends)
        {
            if (!CanChat || friends == null)
            {
                return false;
            }
            for (int i = 0; i < friends.Length; i++)
            {
                this.friends.Add(friends[i]);
            }
            return true;
        }

        public bool RemoveFriends(string[] friends)
        {
            if (!CanChat || friends == null)
            {
                return false;
            }
            for (int i = 0; i < friends.Length; i++)
            {
                this.friends.Remove(friends[i]);
            }
            return true;
        }

        private void Later(Action action)
        {
            pending.Add(new Pending { epoch = epoch, action = action });
        }
    }
}
