/*
 * Tests of the login scene driven through GameHost, each starting with GameHost.Start. A test
 * opens the Login scene, presses the phone login with a number and waits, then checks the active
 * scene, the static PlayerInformation values and the lines GameHost.Screen prints. Some tests
 * instead feed GameHost.Run a script of commands (press, wait, screen, quit) and read its text
 * output. ShopBalances reads the balances by opening the shop and then its diamond page.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    public class LoginTests
    {
        /// <summary>
        /// The same number is reused across tests; the new-device test expects it to bring back the
        /// same network id and balances once the local prefs are gone.
        /// </summary>
        private const string Phone = "13800000000";

        private static GameLoginMenu OpenLogin()
        {
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            // A cast of a missing object gives null, so a test using the result fails at its first
            // member access if the menu did not load within the one second.
            return (GameLoginMenu)GameHost.Find("GameLoginMenu");
        }

        private static void LogIn(string phone)
        {
            // The number goes to the pressed handler as its argument. The 5 s wait is what callers
            // count on for the main menu to be loaded before they check the scene.
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", phone);
            GameHost.Wait(5f);
        }

        /// <summary>The main menu shows the money and diamonds on the diamond shop page, opened from the shop.</summary>
        private static string[] ShopBalances()
        {
            // The diamond page is reached through the shop menu, so both presses are needed, in
            // this order.
            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("GameShopMenu", "OpenDiamondShopMenu");
            GameHost.RunFrames(1);
            // Where keeps the screen's order, so callers compare against money first and diamonds
            // second.
            return GameHost.Screen().Where(l => l.StartsWith("GameDiamondShopMenu/my")).ToArray();
        }

        [Fact]
        public void NewPlayerRegistersAndReachesTheMainMenu()
        {
            GameHost.Start();
            GameLoginMenu menu = OpenLogin();
            Assert.True(menu.loginButtons.activeSelf);
            Assert.Contains("GameLoginMenu/gameVersion_UILabel: V" + GameHost.GameVersion, GameHost.Screen());

            LogIn(Phone);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(Phone, PlayerInformation.PhoneNumber);
            string id = PlayerInformation.GetPlayerNetworkID();
            // A new registration must produce a non-empty id, which the main menu shows as the
            // teammate name.
            Assert.NotEqual(string.Empty, id);
            Assert.Contains("myTeammateInfoUI/name_UILabel: " + id, GameHost.Screen());
            Assert.True(PhotonNetwork.connected);
            Assert.True(ChatHandler.Instance.IsConnected());
            Assert.Null(GameHost.Find("IxvatixInternalADAndNoticeWindows"));
            Assert.Equal(new[] { "GameDiamondShopMenu/myMoney_UILabel: 0", "GameDiamondShopMenu/myDiamond_UILabel: 0" }, ShopBalances());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void KnownPhoneNumberGetsItsDataBackOnANewDevice()
        {
            GameHost.Start();
            OpenLogin();
            LogIn(Phone);
            string id = PlayerInformation.GetPlayerNetworkID();
            // The balances are changed after login; the later check expects 500 and 30 back after
            // PlayerPrefs are wiped, so they must be kept outside the prefs by the end of this 4 s
            // wait.
            PlayerInformation.Money = 500;
            PlayerInformation.Diamond = 30;
            GameHost.Wait(4f);

            // Deleting and saving PlayerPrefs leaves the device with no local data, so the id and
            // balances can only come back through the second login.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            GameHost.Resume();
            OpenLogin();
            LogIn(Phone);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(id, PlayerInformation.GetPlayerNetworkID());
            Assert.Contains("myTeammateInfoUI/name_UILabel: " + id, GameHost.Screen());
            Assert.Equal(new[] { "GameDiamondShopMenu/myMoney_UILabel: 500", "GameDiamondShopMenu/myDiamond_UILabel: 30" }, ShopBalances());
        }

        [Fact]
        public void SecondRunWithTheSavedDataGoesStraightToTheMainMenu()
        {
            GameHost.Start();
            // Run reads commands from the reader and writes what they print to the writer,
            // discarded here. This first run only registers and saves the data the second run
            // starts from.
            GameHost.Run(new StringReader("press LoginSystem.MobileRegisterOrLogin " + Phone + "\nwait 5\nquit\n"), new StringWriter());
            string id = PlayerInformation.GetPlayerNetworkID();

            var output = new StringWriter();
            // The second run never presses login. The screen command after quit prints nothing,
            // which is why the teammate line must appear exactly once below.
            GameHost.Run(new StringReader("wait 5\nscreen\nquit\nscreen\n"), output);

            // Lines are split on newline and any trailing carriage return is trimmed, so the exact
            // comparisons work whatever line ending the writer uses.
            string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(1, lines.Count(l => l == "myTeammateInfoUI/name_UILabel: " + id));
            // No login menu line in the output shows that the saved data skipped the login scene.
            Assert.DoesNotContain(lines, l => l.StartsWith("GameLoginMenu/"));
        }

        [Fact]
        public void LogOutWipesTheDeviceAndASecondPhoneRegistersAtTheLoginButtons()
        {
            GameHost.Start();
            OpenLogin();
            LogIn(Phone);
            string firstID = PlayerInformation.GetPlayerNetworkID();

            // DeleteAllData must return to the Login scene with an empty phone number and the
            // login buttons shown.
            GameHost.Press("GameOptionsMenu", "DeleteAllData");
            GameHost.Wait(1f);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Assert.Equal(string.Empty, PlayerInformation.PhoneNumber);
            Assert.True(((GameLoginMenu)GameHost.Find("GameLoginMenu")).loginButtons.activeSelf);

            // A second number registering on the same device must get an id different from the
            // first.
            LogIn("13900000000");

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal("13900000000", PlayerInformation.PhoneNumber);
            string secondID = PlayerInformation.GetPlayerNetworkID();
            Assert.NotEqual(firstID, secondID);
            Assert.Contains("myTeammateInfoUI/name_UILabel: " + secondID, GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ServerChoiceFollowsTheSystemLanguageOnceAndBothButtonsSwitch()
        {
            GameHost.Start();
            OpenLogin();
            LogIn(Phone);
            // After the first login, with no server chosen yet, the label reads US.
            Assert.Contains("ChooseServer/nowServer_UILabel: NowServer:US", GameHost.Screen());

            GameHost.Press("ChooseServer", "ChinaServer");
            GameHost.Wait(5f);
            Assert.Equal("cn", PlayerInformation.NowServer);
            Assert.Contains("ChooseServer/nowServer_UILabel: NowServer:China", GameHost.Screen());
            // The friends list still shows this player's id after the switch to the China server.
            Assert.Contains("FriendsListMenu/myID_UILabel: YOUR ID : " + PlayerInformation.GetPlayerNetworkID(), GameHost.Screen());

            GameHost.Press("ChooseServer", "USServer");
            GameHost.Wait(5f);
            Assert.Equal("us", PlayerInformation.NowServer);
            Assert.Contains("ChooseServer/nowServer_UILabel: NowServer:US", GameHost.Screen());
            Assert.True(PhotonNetwork.connected);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void UncheckingTheAgreementHidesTheGuestAndPhoneButtons()
        {
            GameHost.Start();
            OpenLogin();
            string[] buttons = { "loginButtons/guestGO: Guest Login", "loginButtons/mobileGO: Phone Login" };
            // Intersect keeps the screen's order, so Equal checks both buttons are shown, guest
            // before phone.
            Assert.Equal(buttons, GameHost.Screen().Intersect(buttons));

            // Each click flips the agreement toggle: the first hides both buttons, the second
            // brings them back.
            GameHost.Press("UIToggle", "OnClick");
            Assert.Empty(GameHost.Screen().Intersect(buttons));

            GameHost.Press("UIToggle", "OnClick");
            Assert.Equal(buttons, GameHost.Screen().Intersect(buttons));
        }

        [Fact]
        public void LoginAsksForAnUpdateWhenTheServerDropsThisVersion()
        {
            GameHost.Start();
            // A phone number is already saved, so the run starts without a login press; after 8 s
            // the update message must show, the buttons stay hidden and the scene stays Login.
            PlayerInformation.PhoneNumber = Phone;

            var output = new StringWriter();
            GameHost.Run(new StringReader("wait 8\nscreen\n"), output, "0");

            Assert.Contains("GameLoginMenu/pleaseUpdateGame: A new version is out: please update the game", output.ToString());
            Assert.False(((GameLoginMenu)GameHost.Find("GameLoginMenu")).loginButtons.activeSelf);
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
        }
    }
}
