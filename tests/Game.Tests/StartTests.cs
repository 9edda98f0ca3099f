using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class StartTests
    {
        private static GameLoginMenu StartLogin(params string[] serverVersions)
        {
            GameHost.Start(serverVersions);
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            return (GameLoginMenu)GameHost.Find("GameLoginMenu");
        }

        [Fact]
        public void LoginShowsItsButtonsWhenTheServerSupportsThisVersion()
        {
            GameLoginMenu menu = StartLogin();

            Assert.True(menu.loginButtons.activeSelf);
            Assert.False(menu.pleaseUpdateGame.activeSelf);
            Assert.Contains("GameLoginMenu/gameVersion_UILabel: V" + GameHost.GameVersion, GameHost.Screen());
        }

        [Fact]
        public void LoginAsksForAnUpdateWhenTheServerDropsThisVersion()
        {
            GameLoginMenu menu = StartLogin("0");

            Assert.True(menu.pleaseUpdateGame.activeSelf);
            Assert.False(menu.loginButtons.activeSelf);
        }

        [Fact]
        public void SettingsPointAtTheServerStandIn()
        {
            GameHost.Start();

            string[] entries = PlayerInformation.ServerIPs.Split('|');
            Assert.Equal(GameHost.Server.Address, entries[2]);
            Assert.Equal(GameHost.Server.Port, int.Parse(entries[1]));
        }

        [Fact]
        public void TypedInputPrintsTheScreenAndStops()
        {
            var output = new System.IO.StringWriter();

            GameHost.Run(new System.IO.StringReader("wait 1\nscreen\nquit\nscreen\n"), output);

            string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            Assert.Equal(1, lines.Count(l => l == "GameLoginMenu/gameVersion_UILabel: V" + GameHost.GameVersion));
        }
    }
}
