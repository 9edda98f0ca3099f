// Stand-in for Photon Chat's ChatChannel: a channel's name and the messages it received.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat
{
    public class ChatChannel
    {
        public readonly string Name;
        public readonly List<string> Senders = new List<string>();
        public readonly List<object> Messages = new List<object>();

        public ChatChannel(string name)
        {
            Name = name;
        }

        public bool IsPrivate { get; internal set; }

        public int MessageCount
        {
            get { return Messages.Count; }
        }

        /// <summary>
        /// Keeps all; Photon's Add drops the oldest past a set MessageLimit.
        /// </summary>
        internal void Add(string sender, object message)
        {
            Senders.Add(sender);
            Messages.Add(message);
        }
    }
}
