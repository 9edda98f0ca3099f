using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    public class MatchTests
    {
        /// <summary>Starts at the main menu with Photon connected and the time synced, as a user reaches it.</summary>
        private static void StartAtMainMenu()
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(5f);
        }

        [Fact]
        public void BattleRoyaleQuickMatchForceStartsTheMatchForOnePlayer()
        {
            StartAtMainMenu();

            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(8f);

            Assert.Equal("WaittingRoom", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.WaittingRoom, GameManager.gameState);
            Assert.Contains("GameStartCountdown/time_UILabel: Players not enough(at least 2 players)", GameHost.Screen());

            GameHost.Wait(300f);

            Assert.StartsWith("BigWorld", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.Playing, GameManager.gameState);
            Assert.Equal(GameMode.BattleRoyaleMode, GameManager.gameMode);
            Assert.Equal(1, PlayerInformation.StartGamePlayersCount);
            Assert.Equal(1, PlayerInformation.TotalPlayCount);
        }

        [Fact]
        public void TutorialLoadsFromTheMainMenu()
        {
            StartAtMainMenu();

            GameHost.Press("GameMainMenu", "EnterTutorialScene");
            GameHost.Wait(1f);

            Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.Playing, GameManager.gameState);
            Assert.Equal(GameMode.Tutorial, GameManager.gameMode);
            Assert.Equal(PhotonNetwork.room.Name, PlayerInformation.MyRoomChannel);
        }

        [Fact]
        public void CustomRoomWaitsForItsOwnerInsteadOfForceStarting()
        {
            StartAtMainMenu();

            GameHost.Press("GameMainMenu", "CreateCustomRoom", "mine");
            GameHost.Wait(310f);

            Assert.Equal("WaittingRoom", SceneManager.GetActiveScene().name);
            Assert.Contains("GameStartCountdown/time_UILabel: Waiting room owner to start", GameHost.Screen());
            Assert.Equal(0, PlayerInformation.TotalPlayCount);
        }

        [Fact]
        public void TutorialStepsAdvanceOneByOneAndAreSavedAsFinished()
        {
            StartAtMainMenu();
            GameHost.Press("GameMainMenu", "EnterTutorialScene");
            GameHost.Wait(1f);
            var tutorial = (GameTutorial)GameHost.Find("GameTutorial");

            tutorial.CheckTutorialWasFinished();
            Tutorial first = (Tutorial)GameHost.Find("Tutorial");
            GameHost.Press("Tutorial", "CloseTutorial");
            Tutorial second = (Tutorial)GameHost.Find("Tutorial");
            GameHost.Press("Tutorial", "CloseTutorial");
            Assert.False(PlayerInformation.IsTutorialFinish);
            GameHost.Press("Tutorial", "CloseTutorial");

            Assert.Same(tutorial.tutorials_en[0], first);
            Assert.Same(tutorial.tutorials_en[1], second);
            Assert.Null(GameHost.Find("Tutorial"));
            Assert.True(PlayerInformation.IsTutorialFinish);

            tutorial.CheckTutorialWasFinished();
            Assert.Null(GameHost.Find("Tutorial"));
        }
    }
}
