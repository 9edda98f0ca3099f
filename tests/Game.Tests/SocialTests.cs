/*
 * Runs the main menu's friends, party and chat flows as a client, feeding incoming messages
 * straight into ChatHandler and reading results from PlayerPrefs, PlayerInformation and the label
 * lines of GameHost.Screen. Incoming private messages go through PrivateFrom, which builds the
 * channel name from this player's network ID and the sender, then runs a frame. Messages are text
 * commands starting with '#', with fields split by '/' or, for chat lines, by '|'. Party tests
 * invite a friend to get a team and channel, then feed team messages through OnGetMessages on that
 * channel. Waiting-room tests create a room from a party and read the chat label directly.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Friends, party and chat of the main menu. Another player's chat messages reach this client through
    /// ChatHandler's listener calls, as Photon Chat delivers them.
    /// </summary>
    public class SocialTests
    {
        private static void PrivateFrom(string sender, string message)
        {
            // The third argument is the channel "<my network ID>:<sender>"; with ID 5 and sender
            // "22" that is "5:22".
            ChatHandler.Instance.OnPrivateMessage(sender, message, PlayerInformation.GetPlayerNetworkID() + ":" + sender);
            // One frame passes, so the screen the test reads next reflects the message.
            GameHost.RunFrames(1);
        }

        private static bool ChildActive(string owner, string child)
        {
            // Reads activeSelf, the child's own flag, so a child switched on under a hidden parent
            // still counts as active; a missing owner or child ends the test with an exception.
            return GameHost.Find(owner).transform.Find(child).gameObject.activeSelf;
        }

        [Fact]
        public void SearchingAPlayerAndSendingARequestAddsThemWhenTheyAccept()
        {
            // The friend list starts empty, as the later check for exactly "22|Bob" relies on.
            MainMenuStart.WithFriends();

            GameHost.Press("AddFriendMenu", "OpenMenu");
            // Searches for "Bo"; the replies below arrive as the chat server's answers.
            GameHost.Press("AddFriendMenu", "Search", "Bo");
            // Two frames pass before the replies are fed in.
            GameHost.RunFrames(2);
            PrivateFrom("22", "#SearchPlayer_Reply/22/Bob");
            // Replies take the form "#SearchPlayer_Reply/<id>/<name>"; the test expects Bob, the
            // first reply, to be listed and Ann not.
            PrivateFrom("23", "#SearchPlayer_Reply/23/Ann");
            Assert.Contains("searchFriendInfoUI_Prefab(Clone)/id_UILabel: ID : 22", GameHost.Screen());
            Assert.DoesNotContain("searchFriendInfoUI_Prefab(Clone)/name_UILabel: Ann", GameHost.Screen());

            // Sends a request to the listed player; the message window confirms it was sent before
            // any answer comes.
            GameHost.Press("SearchFriendInfoUI", "FriendRequests");
            Assert.Contains("MessageWindow/message_UILabel: sent invitation，please wait for response", GameHost.Screen());
            // "#FriendReply/True/<id>/<name>" accepts the request and adds the friend.
            PrivateFrom("22", "#FriendReply/True/22/Bob");
            GameHost.Press("AddFriendMenu", "CloseMenu");
            GameHost.Press("FriendsListMenu", "OpenMenu");
            GameHost.RunFrames(1);

            // The friend list is saved in PlayerPrefs as "id|name" entries, and several entries
            // are joined with ';' elsewhere in this file.
            Assert.Equal("22|Bob", PlayerPrefs.GetString("FriendList"));
            List<string> screen = GameHost.Screen();
            Assert.Contains("MessageWindow/message_UILabel: Bob accepted your friend request", screen);
            Assert.Contains("friendInfoUI_Prefab(Clone)/name_UILabel: Bob", screen);
            // No presence update has been fed in, so the new friend shows as offline.
            Assert.Contains("friendInfoUI_Prefab(Clone)/onlineStatus_UILabel: Offline", screen);
            // One friend out of the 50 allowed.
            Assert.Contains("FriendsListMenu/friendsCount_UILabel: 1/50", screen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void AfterALogOutChatRunsAsTheNextPlayer()
        {
            MainMenuStart.ByRegistering();
            // Deleting all data ends the first player's session; the wait lets that finish before
            // the next login.
            GameHost.Press("GameOptionsMenu", "DeleteAllData");
            GameHost.Wait(2f);
            // Logs in a second, new player by phone number, who receives ID 2.
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", "13800000001");
            GameHost.Wait(5f);
            Assert.Contains("FriendsListMenu/myID_UILabel: YOUR ID : 2", GameHost.Screen());

            GameHost.Press("AddFriendMenu", "OpenMenu");
            // Searching for one's own ID, 2, lists no one.
            GameHost.Press("AddFriendMenu", "Search", "2");
            GameHost.Wait(1f);

            Assert.DoesNotContain(GameHost.Screen(), l => l.StartsWith("searchFriendInfoUI_Prefab(Clone)/"));
            // The chat connection stays up through the change of player.
            Assert.True(ChatHandler.Instance.IsConnected());
        }

        [Fact]
        public void AcceptingAnIncomingRequestSavesTheFriendAndDeletingRemovesThem()
        {
            MainMenuStart.WithFriends();

            // An incoming "#FriendRequest/<id>/<name>" opens a requests window with the asker's
            // name.
            PrivateFrom("31", "#FriendRequest/31/Cat");
            Assert.Contains("friendRequestsWindow_Prefab(Clone)/name_UILabel: Cat", GameHost.Screen());
            GameHost.Press("RequestsWindow", "Accept_AddFriend");
            GameHost.RunFrames(1);
            // Accepting saves the friend as "31|Cat" and closes the window.
            Assert.Equal("31|Cat", PlayerPrefs.GetString("FriendList"));
            Assert.DoesNotContain("friendRequestsWindow_Prefab(Clone)/name_UILabel: Cat", GameHost.Screen());

            GameHost.Press("FriendsListMenu", "OpenMenu");
            GameHost.RunFrames(1);
            // Removing first opens a delete window; only DeleteFriend below removes the entry.
            GameHost.Press("FriendInfoUI", "RemoveFriend");
            Assert.Contains("deleteFriendWindow_Prefab(Clone)/name_Label: Cat", GameHost.Screen());
            GameHost.Press("DeleteFriendWindow", "DeleteFriend");
            GameHost.RunFrames(1);

            // Deleting the only friend leaves an empty string, with no separator left over.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("FriendList"));
            List<string> screen = GameHost.Screen();
            Assert.DoesNotContain("friendInfoUI_Prefab(Clone)/name_UILabel: Cat", screen);
            Assert.Contains("FriendsListMenu/friendsCount_UILabel: 0/50", screen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ARequestThatCameDuringAMatchOpensItsWindowBackInTheMainMenu()
        {
            // Starts outside the main menu, so the request is saved as if it had come in during a
            // match.
            GameHost.Start();
            PlayerInformation.AddTempSaveFriendRequest("41", "Dan");
            GameHost.LoadScene("MainMenu");
            // Five seconds cover the scene load and the menu's handling of saved requests.
            GameHost.Wait(5f);

            Assert.Contains("friendRequestsWindow_Prefab(Clone)/name_UILabel: Dan", GameHost.Screen());
            // The temporary store is emptied once the window is shown, so the request does not
            // come back.
            Assert.Equal(string.Empty, PlayerInformation.GetTempSaveFriendRequest());
        }

        [Fact]
        public void ARecentTeammateCanBeAskedToBeAFriend()
        {
            GameHost.Start();
            // A recent teammate is stored as "id|name".
            PlayerInformation.LastTeammate = "51|Eve";
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(4f);

            GameHost.Press("LastTeammateMenu", "OpenMenu");
            GameHost.RunFrames(1);
            Assert.Contains("lastTeammateInfoUI_Prefab(Clone)/name_UILabel: Eve", GameHost.Screen());
            Assert.Contains("lastTeammateInfoUI_Prefab(Clone)/id_UILabel: ID : 51", GameHost.Screen());
            GameHost.Press("LastTeammateInfoUI", "FriendRequests");

            Assert.Contains("MessageWindow/message_UILabel: sent invitation，please wait for response", GameHost.Screen());
        }

        [Fact]
        public void FriendRequestRules()
        {
            // 49 friends, with IDs 100 to 148, leave room for exactly one more under the limit of
            // 50.
            var friends = new List<string>();
            for (int i = 0; i < 49; i++)
            {
                friends.Add((100 + i) + "|P" + i);
            }
            MainMenuStart.WithFriends(string.Join(";", friends));

            // A request to a friend, or a second one within a second, is refused with a message.
            GameHost.Press("AddFriendMenu", "FriendRequests", "100");
            // ID 100 is the first friend in the list.
            Assert.Contains("MessageWindow/message_UILabel: This id is your friend already", GameHost.Screen());
            // Sent right after the previous request, so it is refused as too frequent, whatever
            // the ID.
            GameHost.Press("AddFriendMenu", "FriendRequests", "7");
            Assert.Contains("MessageWindow/message_UILabel: please don't operate frequency", GameHost.Screen());

            // The same player asking twice opens one window; a friend asking again is accepted at once.
            PrivateFrom("61", "#FriendRequest/61/Fay");
            PrivateFrom("61", "#FriendRequest/61/Fay");
            PrivateFrom("100", "#FriendRequest/100/P0");
            // After Fay's two requests and one from friend 100, only Fay's window is open.
            Assert.Single(GameHost.Screen().FindAll(l => l.StartsWith("friendRequestsWindow_Prefab(Clone)/")));

            // At the limit of 50 the window stays open and nobody more is added.
            PrivateFrom("62", "#FriendRequest/62/Gus");
            // The first accept fills the last place, 49 + 1 = 50; the second is refused and its
            // window stays open.
            GameHost.Press("RequestsWindow", "Accept_AddFriend");
            GameHost.RunFrames(1);
            GameHost.Press("RequestsWindow", "Accept_AddFriend");
            GameHost.RunFrames(1);
            Assert.Equal(50, ChatHandler.Instance.FriendsCount());
            Assert.Contains("MessageWindow/message_UILabel: No more than 50 friends", GameHost.Screen());
            Assert.Single(GameHost.Screen().FindAll(l => l.StartsWith("friendRequestsWindow_Prefab(Clone)/")));
            // Waiting a second clears the frequency limit, so the next request is refused only
            // because of the friend limit.
            GameHost.Wait(1f);
            GameHost.Press("AddFriendMenu", "FriendRequests", "8");
            Assert.Contains("MessageWindow/message_UILabel: No more than 50 friends", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void InvitingAFriendMakesAPartyThatCanGetReady()
        {
            // Starts with Bob, ID 22, as the only friend.
            MainMenuStart.WithFriends("22|Bob");
            GameHost.Press("FriendsListMenu", "OpenMenu");
            GameHost.RunFrames(1);

            // Inviting creates a team, so the team ID is set and the leave button appears before
            // anyone answers.
            GameHost.Press("FriendInfoUI", "InviteParty");
            GameHost.RunFrames(2);
            Assert.NotEqual(string.Empty, PlayerInformation.MyTeamID);
            Assert.True(ChildActive("GamePartyMenu", "leaveParty_Button"));

            // Bob's reply places him in teammate slot 1.
            PrivateFrom("22", "#InviteParty_Reply/22/Bob/1/0/2");
            Assert.Contains("teammateInfoUIs1/name_UILabel: Bob", GameHost.Screen());
            // Bob's ready message arrives on the team channel, not as a private message.
            ChatHandler.Instance.OnGetMessages(PlayerInformation.MyTeamChannel, new[] { "22" }, new object[] { "#Party_PlayerReady/22/Bob" });
            GameHost.Press("GamePartyMenu", "Ready");
            // Once Bob and this player are both ready, the team game mode button is shown.
            Assert.True(ChildActive("GamePartyMenu", "teamGameModeButton"));

            GameHost.Press("GamePartyMenu", "LeaveParty");
            GameHost.RunFrames(1);
            // Leaving clears the team ID and Bob's slot and hides the leave button.
            Assert.Equal(string.Empty, PlayerInformation.MyTeamID);
            Assert.DoesNotContain("teammateInfoUIs1/name_UILabel: Bob", GameHost.Screen());
            Assert.False(ChildActive("GamePartyMenu", "leaveParty_Button"));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void AcceptingAPartyInvitationJoinsTheLeadersTeam()
        {
            MainMenuStart.WithFriends();
            // This player's network ID goes into the member list of the join reply below.
            string me = PlayerInformation.GetPlayerNetworkID();

            // The request names Cat, ID 33.
            PrivateFrom("33", "#InviteParty_Request/33/Cat/33/33");
            Assert.Contains("invitePartyRequestsWindow_Prefab(Clone)/name_UILabel: Cat", GameHost.Screen());
            GameHost.Press("RequestsWindow", "Accept_InviteParty");
            // The join reply carries the team ID, the team channel and a comma-separated member
            // list of pipe-separated fields; Cat's entry has True where this player's has False.
            PrivateFrom("33", "#JoinParty_Reply/T33/Team_T33/33|Cat|True|1|0|0," + me + "|" + PlayerInformation.MyName + "|False|0|0|0");
            GameHost.RunFrames(1);

            Assert.Equal("T33", PlayerInformation.MyTeamID);
            Assert.Equal("Team_T33", ChatHandler.Instance.TeamChannelName);
            Assert.Contains("teammateInfoUIs1/name_UILabel: Cat", GameHost.Screen());
            // As a member, this player is shown the ready button.
            Assert.True(ChildActive("GamePartyMenu", "ready_Button"));

            // A second invitation while in a team is turned down with a message.
            PrivateFrom("34", "#InviteParty_Request/34/Dot/34/34");
            GameHost.Press("RequestsWindow", "Accept_InviteParty");
            Assert.Contains("MessageWindow/message_UILabel: You already have a team", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ChatPanelShowsAFriendsWhisperAndTheTeamsMessages()
        {
            MainMenuStart.WithFriends("22|Bob");
            GameHost.Press("FriendsListMenu", "OpenMenu");
            GameHost.RunFrames(1);
            GameHost.Press("FriendInfoUI", "InviteParty");
            GameHost.RunFrames(2);

            // A whisper whose team field is empty; the team message below fills that field with
            // the team ID and arrives on the team channel.
            PrivateFrom("22", "#Message|Bob|22|||hello");
            // The text "a|b" contains the field separator, yet the chat shows it whole, so
            // everything after the fifth separator is kept as the message.
            ChatHandler.Instance.OnGetMessages(PlayerInformation.MyTeamChannel, new[] { "22" }, new object[] { "#Message|Bob|22|" + PlayerInformation.MyTeamID + "||a|b" });
            GameHost.RunFrames(1);

            // Both lines share one label in the order they arrived, joined by a literal
            // backslash-n, and the whisper is tagged [Private].
            Assert.Contains("chatWindow/chatMessage_UILabel: [549EFBFF][Private]Bob：[ffffff]hello\\n[549EFBFF]Bob：[ffffff]a|b", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        /// <summary>A party's own room: the waiting room colours the team's own lines.</summary>
        private static void EnterPartyWaitingRoom()
        {
            // Five friends, with IDs 100 to 104.
            var friends = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                friends.Add((100 + i) + "|P" + i);
            }
            MainMenuStart.WithFriends(string.Join(";", friends));
            GameHost.Press("FriendsListMenu", "OpenMenu");
            GameHost.RunFrames(1);
            GameHost.Press("FriendInfoUI", "InviteParty");
            GameHost.RunFrames(2);
            GameHost.Press("CreateRoomMenu", "OpenMenu");
            // Creating a room from a party moves to the waiting room; two seconds cover the scene
            // load.
            GameHost.Press("CreateRoomMenu", "CreateRoom");
            GameHost.Wait(2f);
            // The scene name is spelled "WaittingRoom" as the game names it.
            Assert.Equal("WaittingRoom", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        private static string ChatShown()
        {
            // Reads the label text directly, colour markup included, rather than through Screen.
            return GameHost.Find("ChatWindow").transform.Find("chatMessage_UILabel").GetComponent<UILabel>().text;
        }

        [Fact]
        public void WaitingRoomChatReplacesABlockedWordAndKeepsItOutOfTheSavedShortcuts()
        {
            EnterPartyWaitingRoom();
            GameHost.Press("ShortcutChatMenu", "OpenMenu");
            // Keeps the saved shortcuts so the test can check that the blocked word below is not
            // written into them.
            string saved = PlayerInformation.ShortcutChatMessages;

            ((ShortcutChatMenu)GameHost.Find("ShortcutChatMenu")).UpdateShortcutChat(0, "s h i t");
            // Sends a blocked word spaced out letter by letter; the room shows it replaced with
            // HAHA.
            GameHost.Press("ShortcutChatMenu", "SendChat", "f u c k");
            // A second message sent right after is expected not to appear.
            GameHost.Press("ShortcutChatMenu", "SendChat", "again");
            GameHost.RunFrames(2);

            // Storing a blocked word as shortcut 0 left the saved shortcuts unchanged.
            Assert.Equal(saved, PlayerInformation.ShortcutChatMessages);
            string shown = ChatShown();
            Assert.EndsWith(PlayerInformation.MyName + "：[ffffff]HAHA", shown);
            Assert.DoesNotContain("again", shown);
        }

        [Fact]
        public void WaitingRoomReplyChatSendsToTheTeamUntilAPlayerIsChosen()
        {
            EnterPartyWaitingRoom();

            // No reply target has been chosen, so the message goes to the team and the reply label
            // reads Team.
            GameHost.Press("ReplyPlayersManager", "SendChat", "hello team");
            GameHost.RunFrames(2);

            Assert.EndsWith(PlayerInformation.MyName + "：[ffffff]hello team", ChatShown());
            Assert.Contains("ReplyPlayersManager/nowReply_UILabel: Team", GameHost.Screen());
        }
    }
}
