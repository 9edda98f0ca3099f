using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The ways the tests reach the main menu on a fresh device.</summary>
    public static class MainMenuStart
    {
        /// <summary>Registers a new player through the login scene, which loads the main menu.</summary>
        public static void ByRegistering()
        {
            GameHost.Start();
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", "13800000000");
            GameHost.Wait(5f);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Engine.LastException = null;
        }

        /// <summary>The main menu with these friends saved, once Photon, chat and the clock are ready.</summary>
        public static void WithFriends(string friendList = "")
        {
            GameHost.Start();
            PlayerPrefs.SetString("FriendList", friendList);
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(4f);
            Assert.True(PhotonNetwork.connected);
            Assert.True(ChatHandler.Instance.IsConnected());
            Assert.True(GameTime.Instance.isSyncNetworkTime);
            Engine.LastException = null;
        }
    }
}
