/*
 * Plays the main menu, login, room and battlefield screens through GameHost the way a player
 * would: pressing named buttons, waiting game time, and reading the screen back as "path: text"
 * lines or as found components. Leaderboard data is posted to GameHost.Server with WWWForm before
 * a menu asks for it, in the same way another device would post it. Most tests begin with
 * MainMenuStart.WithFriends or ByRegistering, and most end by asserting that Engine.LastException
 * is null, so an exception inside game code during any step fails them. Rows and screen lines are
 * compared as whole strings, so any change to label text, row order or separators breaks the
 * asserts.
 */
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    /// <summary>Leaderboards, options, personal data, custom rooms and tips of the main menu.</summary>
    public class LeaderboardAndOptionsTests
    {
        /// <summary>Another device posts its total score, as its leaderboard menu does.</summary>
        private static void PostScore(string id, string name, int score)
        {
            var form = new WWWForm();
            // The method field chooses the server action, and the other fields carry that action's
            // data; the leaderboard tests below then expect the posted id, name and score as a
            // row.
            form.AddField("method", "GetScoreBestRank");
            form.AddField("id", id);
            form.AddField("name", name);
            form.AddField("score", score.ToString());
            // Any error the request reports fails the test here, instead of showing up later as a
            // missing leaderboard row.
            Assert.Null(new WWW(GameHost.Server.Address, form).error);
        }

        /// <summary>The rows of the shown leaderboard as "number name id count", top first.</summary>
        private static List<string> Rows()
        {
            var rows = new List<string>();
            foreach (ChiJiPerWeekPlayerInfoUI row in Object.FindObjectsOfType<ChiJiPerWeekPlayerInfoUI>())
            {
                var texts = new List<string>();
                // The four child labels are looked up by name, so if a child is renamed, Find
                // returns null and the test throws.
                foreach (string part in new[] { "number_UILabel", "name_UILabel", "id_UILabel", "count_UILabel" })
                {
                    texts.Add(row.transform.Find(part).GetComponent<UILabel>().text);
                }
                // The parts are joined with single spaces: number 1, name Zed, id 77 and count 900
                // give "1 Zed 77 900", which is the form the tests compare against.
                rows.Add(string.Join(" ", texts));
            }
            return rows;
        }

        [Fact]
        public void NoticeFromTheServerShowsItsAdThenItsNotice()
        {
            GameHost.Start();
            // The notice is added before the Login scene loads, so the server already has it when
            // the login step runs.
            GameHost.Server.AddNotice("https://example.com/ad", "https://example.com/notice");
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", "13800000000");
            GameHost.Wait(5f);

            // The window is expected to open on the ad panel, with the notice panel hidden and the
            // notice texture already loaded.
            var window = (IxvatixInternalADAndNoticeWindows)GameHost.Find("IxvatixInternalADAndNoticeWindows");
            Assert.NotNull(window);
            Assert.True(window.transform.Find("adWindows").gameObject.activeSelf);
            Assert.False(window.transform.Find("noticeWindows").gameObject.activeSelf);
            Assert.NotNull(window.transform.Find("noticeTexture").GetComponent<UITexture>().mainTexture);

            // Each CloseWindows press moves one step. The first swaps the ad panel for the notice
            // panel; the second removes the window, and one frame later Find no longer returns it.
            GameHost.Press("IxvatixInternalADAndNoticeWindows", "CloseWindows");
            Assert.False(window.transform.Find("adWindows").gameObject.activeSelf);
            Assert.True(window.transform.Find("noticeWindows").gameObject.activeSelf);
            GameHost.Press("IxvatixInternalADAndNoticeWindows", "CloseWindows");
            GameHost.RunFrames(1);
            Assert.Null(GameHost.Find("IxvatixInternalADAndNoticeWindows"));
            Assert.Null(Engine.LastException);
        }

        /// <summary>
        /// Builds count entries joined by semicolons, each "id|name" with ids starting at 100; for
        /// count 3 this gives "100|P0;101|P1;102|P2". RoomRules writes the same form straight into
        /// PlayerPrefs under "FriendList".
        /// </summary>
        private static string FriendList(int count)
        {
            var friends = new List<string>();
            for (int i = 0; i < count; i++)
            {
                friends.Add((100 + i) + "|P" + i);
            }
            return string.Join(";", friends);
        }

        [Fact]
        public void TotalScoreLeaderboardListsPlayersFromTheServerBestFirst()
        {
            MainMenuStart.WithFriends();
            string me = PlayerInformation.GetPlayerNetworkID();
            // The local total of 500 falls between the two posted scores, so the expected list
            // checks that the player's own row is merged and ordered among the server's rows: 900,
            // 500, 300.
            PlayerInformation.TotalScore = 500;
            PostScore("77", "Zed", 900);
            PostScore("78", "Amy", 300);

            GameHost.Press("GameLeaderboardMenu", "OpenMenu");
            GameHost.Press("GameLeaderboardMenu", "OpenTotalScore");
            GameHost.Wait(1f);

            Assert.Equal(new[] { "1 Zed 77 900", "2 " + PlayerInformation.MyName + " " + me + " 500", "3 Amy 78 300" }, Rows());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void TotalScoreLeaderboardListsPlayersWithNoScoreButNotThoseWhoNeverPostedIt()
        {
            MainMenuStart.WithFriends();
            string me = PlayerInformation.GetPlayerNetworkID();
            // Id 77 posts a total score of zero, while id 78 only posts a kill count through
            // UpdateKilledEnemyRank. Only 77 should appear in the total-score list, and it comes
            // after the player even though both scores are 0.
            PostScore("77", "Zed", 0);
            var form = new WWWForm();
            form.AddField("method", "UpdateKilledEnemyRank");
            form.AddField("id", "78");
            form.AddField("killedEnemy", "5");
            Assert.Null(new WWW(GameHost.Server.Address, form).error);

            GameHost.Press("GameLeaderboardMenu", "OpenMenu");
            GameHost.Press("GameLeaderboardMenu", "OpenTotalScore");
            GameHost.Wait(1f);

            Assert.Equal(new[] { "1 " + PlayerInformation.MyName + " " + me + " 0", "2 Zed 77 0" }, Rows());
        }

        [Fact]
        public void LeaderboardOpenedBeforeThePlayerHasAnIDStoresANewID()
        {
            // The game starts without MainMenuStart, so no network ID is stored yet when the
            // Leaderboard opens.
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Press("Leaderboard", "Open");
            GameHost.Wait(1f);

            // Only checks that the ID is no longer empty, not what form it takes.
            Assert.NotEqual(string.Empty, PlayerInformation.GetPlayerNetworkID());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void LeaderboardRefreshesAtMostEveryThirtySeconds()
        {
            MainMenuStart.WithFriends();
            PostScore("77", "Zed", 900);
            GameHost.Press("GameLeaderboardMenu", "OpenMenu");
            GameHost.Press("GameLeaderboardMenu", "OpenTotalScore");
            // This first open fetches the list while only Zed is on the server.
            GameHost.Wait(1f);

            // Kim is posted after that fetch. Switching tabs and coming back within thirty seconds
            // still shows the old list, without Kim.
            PostScore("79", "Kim", 950);
            GameHost.Press("GameLeaderboardMenu", "OpenMonthChiJi");
            GameHost.Press("GameLeaderboardMenu", "OpenTotalScore");
            GameHost.Wait(1f);
            // The player's own row counts 0 because TotalScore is not set in this test.
            string me = PlayerInformation.MyName + " " + PlayerInformation.GetPlayerNetworkID() + " 0";
            Assert.Equal(new[] { "1 Zed 77 900", "2 " + me }, Rows());

            // After thirty more seconds of game time, the next open fetches again, and Kim's 950
            // leads the list.
            GameHost.Wait(30f);
            GameHost.Press("GameLeaderboardMenu", "OpenTotalScore");
            GameHost.Wait(1f);
            Assert.Equal(new[] { "1 Kim 79 950", "2 Zed 77 900", "3 " + me }, Rows());
        }

        [Fact]
        public void OptionsAreSavedAndAppliedAgainWhenTheMenuLoads()
        {
            MainMenuStart.WithFriends();
            GameHost.Press("GameOptionsMenu", "OpenMenu");
            // Each press toggles one option once. The checks after the reload expect shadows off,
            // 60 FPS, audio paused and the language switched.
            GameHost.Press("GameOptionsMenu", "ShadowButton");
            GameHost.Press("GameOptionsMenu", "FrameButton");
            Assert.Contains("MessageWindow/message_UILabel: FPS set to 60", GameHost.Screen());
            GameHost.Press("GameOptionsMenu", "SoundButton");
            GameHost.Press("GameOptionsMenu", "LanguageButton");
            Assert.Equal("简体中文", Localization.language);

            // Reloading the scene rebuilds the menu, so the labels and engine settings read
            // afterwards come from the saved options applied on load, not from the presses above.
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(1f);
            GameHost.Press("GameOptionsMenu", "OpenMenu");

            List<string> screen = GameHost.Screen();
            Assert.Contains("shadow_UIButtonEffect/uiSprite_OnTheButton: Shadows Close", screen);
            Assert.Contains("frameRate_UIButtonEffect/uiSprite_OnTheButton: FPS60", screen);
            Assert.Contains("language_UIButtonEffect/uiSprite_OnTheButton: English", screen);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.True(AudioListener.pause);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void OptionsChosenBeforeQuitShowAtTheNextStart()
        {
            MainMenuStart.ByRegistering();
            // GameHost.Run reads a script with one command per line (wait, press, screen, quit).
            // The test treats each Run as a separate start, so only saved options can carry over
            // from one Run to the next.
            GameHost.Run(new StringReader("wait 3\npress GameOptionsMenu.OpenMenu\npress GameOptionsMenu.ShadowButton\nquit\n"), TextWriter.Null);
            // The end of input quits as well.
            GameHost.Run(new StringReader("wait 3\npress GameOptionsMenu.OpenMenu\npress GameOptionsMenu.FrameButton\n"), TextWriter.Null);
            var output = new StringWriter();
            // Only this run's output is kept. Its screen command must show both the shadow option
            // and the frame-rate option set in the two earlier runs.
            GameHost.Run(new StringReader("wait 3\npress GameOptionsMenu.OpenMenu\nscreen\n"), output);

            Assert.Contains("shadow_UIButtonEffect/uiSprite_OnTheButton: Shadows Close", output.ToString());
            Assert.Contains("frameRate_UIButtonEffect/uiSprite_OnTheButton: FPS60", output.ToString());
        }

        [Fact]
        public void PersonalDataShowsTheSavedRecord()
        {
            MainMenuStart.WithFriends();
            // Worked values: win ratio 3 of 8 plays is 37.50%, K/D 10 over 4 is 2.50, and 1200
            // over 8 plays is 150 seconds, shown as 3min. The score 650 is shown against 1000 with
            // the rank Platinum.
            PlayerInformation.TotalScore = 650;
            PlayerInformation.TotalPlayCount = 8;
            PlayerInformation.TotalChiJiCount = 3;
            PlayerInformation.TotalKills = 10;
            PlayerInformation.TotalDeath = 4;
            PlayerInformation.TotalTimePlayed = 1200;

            GameHost.Press("GamePersonalDataMenu", "OpenMenu");

            List<string> screen = GameHost.Screen();
            Assert.Contains("GamePersonalDataMenu/ranking_UILabel: Platinum", screen);
            Assert.Contains("GamePersonalDataMenu/score_UILabel: (650/1000)", screen);
            Assert.Contains("GamePersonalDataMenu/winRatio_UILabel: Win Ratio：37.50%", screen);
            Assert.Contains("GamePersonalDataMenu/killsDeath_UILabel: K/D Ratio：2.50", screen);
            Assert.Contains("GamePersonalDataMenu/meanSurvivalTime_UILabel: Mean Survival Time：3min", screen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void CreatingACustomRoomTakesThePlayerToTheWaitingRoom()
        {
            // Five friends is above the three-friend threshold that RoomRules checks.
            MainMenuStart.WithFriends(FriendList(5));

            GameHost.Press("CreateRoomMenu", "OpenMenu");
            Assert.NotNull(GameHost.Find("CreateRoomMenu"));
            GameHost.Press("CreateRoomMenu", "CreateRoom");
            Assert.Null(Engine.LastException);
            GameHost.Wait(1f);

            Assert.Equal("WaittingRoom", SceneManager.GetActiveScene().name);
            // The room name begins with the player's name followed by a slash.
            Assert.StartsWith(PlayerInformation.MyName + "/", PhotonNetwork.room.Name);
            Assert.True((bool)PhotonNetwork.room.CustomProperties["IsCustomRoom"]);
            Assert.True((bool)PhotonNetwork.room.CustomProperties["IsSingle"]);

            // The master client of a custom room gets the public/private switch.
            GameObject buttons = GameHost.CreateObject("PublicRoomButtons", typeof(PublicRoomButtons), typeof(UIButtonEffect), typeof(UIButton), typeof(UISprite));
            // The test builds the PublicRoomButtons object itself. After 1.5 seconds it is active
            // because this client is the master of a custom room, and pressing RoomSwitch sets
            // IsPublic to true.
            GameHost.Wait(1.5f);
            Assert.True(buttons.activeSelf);
            GameHost.Press("PublicRoomButtons", "RoomSwitch");
            GameHost.RunFrames(1);
            Assert.True((bool)PhotonNetwork.room.CustomProperties["IsPublic"]);
        }

        [Fact]
        public void RoomRules()
        {
            // Rooms unlock at three friends, as the message says.
            MainMenuStart.WithFriends(FriendList(2));
            GameHost.Press("CreateRoomMenu", "OpenMenu");
            // With only two friends, both menus refuse to open, so Find returns null for each.
            Assert.Null(GameHost.Find("CreateRoomMenu"));
            Assert.Contains("MessageWindow/message_UILabel: 好友达到3个或以上解锁房间功能", GameHost.Screen());
            GameHost.Press("RoomListMenu", "OpenMenu");
            Assert.Null(GameHost.Find("RoomListMenu"));

            // A room name with a blocked word, even spaced out, is refused.
            PlayerPrefs.SetString("FriendList", FriendList(3));
            // Three friends written straight into PlayerPrefs are enough to open the menu without
            // reloading the scene.
            GameHost.Press("CreateRoomMenu", "OpenMenu");
            ((CreateRoomMenu)GameHost.Find("CreateRoomMenu")).GetComponentInChildren<UIInput>().value = "f u c k";
            // The blocked word still matches with spaces between its letters, so no room is
            // created or joined.
            GameHost.Press("CreateRoomMenu", "CreateRoom");
            GameHost.Wait(1f);
            Assert.Contains("MessageWindow/message_UILabel: Sensitive word in Room Name", GameHost.Screen());
            Assert.Null(PhotonNetwork.room);

            // The room list opens with no rooms here and refuses a refresh within five seconds.
            GameHost.Press("RoomListMenu", "OpenMenu");
            Assert.NotNull(GameHost.Find("RoomListMenu"));
            // UpdateRoomList pressed right after opening falls inside the five-second limit, so it
            // only shows the message and lists no rooms.
            GameHost.Press("RoomListMenu", "UpdateRoomList");
            Assert.Contains("MessageWindow/message_UILabel: Do not frequent refresh", GameHost.Screen());
            Assert.Empty(Object.FindObjectsOfType<RoomInfoUI>());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void SurvivalLeaderboardPanelRanksThePlayerAmongTheServersPlayers()
        {
            MainMenuStart.WithFriends();
            var form = new WWWForm();
            form.AddField("method", "UpdateSurvivedTimesRank");
            form.AddField("id", "77");
            form.AddField("survivedTimes", "9");
            Assert.Null(new WWW(GameHost.Server.Address, form).error);
            // The player's local count of 3 is what the player's own panel row shows.
            PlayerInformation.TotalChiJiCount = 3;

            GameHost.Press("Leaderboard", "Open");
            GameHost.Wait(1f);

            List<string> screen = GameHost.Screen();
            Assert.Contains("myLeaderboardPlayerInfo/label_UILabel: You rank", screen);
            Assert.Contains("myLeaderboardPlayerInfo/count_UILabel: 3", screen);
            // The Leaderboard holds the player's own info row besides the listed rows; subtracting
            // that one leaves two listed rows.
            Assert.Equal(2, Object.FindObjectOfType<Leaderboard>().GetComponentsInChildren<LeaderboardPlayerInfo>().Length - 1);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BattlefieldScoreLeaderboardListsThePlayerOnItsSide()
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(3f);
            GameHost.Press("GameMainMenu", "FastMatch_BattlefieldMode");
            GameHost.Wait(8f);
            // What the second player's client does when it joins: marks the room started.
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "IsStart", true }, { "CanJoin", true } });
            // Once the room properties are set, four seconds are enough for the BattlefieldMode
            // scene to become active.
            GameHost.Wait(4f);
            Assert.Equal("BattlefieldMode", SceneManager.GetActiveScene().name);
            // Cleared so that exceptions raised during matchmaking and loading are not counted;
            // only the menu step below is checked.
            Engine.LastException = null;

            GameHost.Press("PlayerBattleDataSystem", "OpenPlayerBattleScoreLeaderboardMenu");

            List<string> screen = GameHost.Screen();
            Assert.Contains("playerBattleDataUI_Prefab(Clone)/playerName_UILabel: " + PlayerInformation.MyName, screen);
            Assert.Contains("playerBattleDataUI_Prefab(Clone)/pos_UILabel: 1", screen);
            // The player's row sits under the friendly force root, which is its own side.
            Assert.Equal("friendldForceRoot", Object.FindObjectOfType<PlayerBattleDataUI>().transform.parent.name);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void MenuMusicPlaysFromTheMainMenusStart()
        {
            MainMenuStart.ByRegistering();

            // Right after registration the background music is already playing the menuBGM clip,
            // and the options menu is not open.
            var music = (GameBGM)GameHost.Find("GameBGM");
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
            Assert.Equal("menuBGM", music.GetComponent<AudioSource>().clip.name);
            Assert.Null(GameHost.Find("GameOptionsMenu"));
        }

        [Fact]
        public void MainMenuShowsATipThatNextAndPreviousTurnRoundTheList()
        {
            MainMenuStart.ByRegistering();
            Assert.Contains("GameTips/tips_UILabel: Stay inside the white circle: the poison gas closes in", GameHost.Screen());

            // Next and Previous step through the tips list. From the second tip, two Previous
            // presses wrap around past the first tip to the last one.
            GameHost.Press("GameTips", "Next");
            Assert.Contains("GameTips/tips_UILabel: Cars drown in deep water: drive around the lake", GameHost.Screen());
            GameHost.Press("GameTips", "Previous");
            GameHost.Press("GameTips", "Previous");
            Assert.Contains("GameTips/tips_UILabel: A medkit heals more than a bandage", GameHost.Screen());
        }
    }
}
