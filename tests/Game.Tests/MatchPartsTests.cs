/*
 * Tests single parts of a battle-royale match without going through the menus. StartBattleRoyale
 * connects Photon, creates a room whose GameMode property is BattleRoyaleMode, sets
 * GameManager.gameMode to match and loads BigWorld1. NewHuman builds humans with
 * PhotonNetwork.Instantiate and sets their id, name and team. Each test then calls a component
 * directly (teammates, team colours, the car controller, the tutorial check, the effect pools).
 * Tests that change static team state reset it at their end.
 */
using ExitGames.Client.Photon;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MatchPartsTests
    {
        /// <summary>A battle-royale room joined and its big world loaded, as the waiting room leaves them.</summary>
        private static void StartBattleRoyale()
        {
            GameHost.Start();
            // RunFrames(2) after connecting and again after creating the room gives each step
            // frames to complete before the next one.
            PhotonNetwork.ConnectToMaster(string.Empty, 0, string.Empty, GameHost.GameVersion);
            GameHost.RunFrames(2);
            var options = new RoomOptions();
            options.CustomRoomProperties = new Hashtable();
            options.CustomRoomProperties["GameMode"] = "BattleRoyaleMode";
            PhotonNetwork.CreateRoom("Match", options, null);
            GameHost.RunFrames(2);
            GameManager.gameMode = GameMode.BattleRoyaleMode;
            GameHost.LoadScene("BigWorld1");
            GameHost.Wait(0.5f);
        }

        /// <summary>A player's human from the host's prefab, as PhotonNetwork.Instantiate builds it.</summary>
        private static Human NewHuman(string id, string teamID)
        {
            Human human = PhotonNetwork.Instantiate("Human", Vector3.zero, Quaternion.identity, 0).GetComponent<Human>();
            human.id = id;
            // The name is "Player" plus the id; the colour test expects "Player3" from here.
            human.playerName = "Player" + id;
            human.teamID = teamID;
            return human;
        }

        [Fact]
        public void AKnockedDownTeammateCountsAliveUntilEveryTeammateLoggedOut()
        {
            StartBattleRoyale();
            var teammateManager = (TeammateManager)GameHost.Find("TeammateManager");
            // Humans the scene spawned on its own are logged out first, so only the two humans
            // made here count as teammates.
            foreach (Human spawned in Object.FindObjectsOfType<Human>())
            {
                teammateManager.Logout(spawned);
            }
            Human me = NewHuman("1", "T");
            Human mate = NewHuman("2", "T");
            teammateManager.Login(me);
            teammateManager.Login(mate);

            teammateManager.UpdateTeammateHp("2", 0f, true);
            teammateManager.Logout(me);
            Assert.False(teammateManager.TeammateAllDeath());
            Assert.Contains(GameHost.Screen(), l => l.Contains("Player2[-] [FF0000FF]0%[-]"));

            teammateManager.Logout(mate);
            Assert.True(teammateManager.TeammateAllDeath());
        }

        [Fact]
        public void TeammatesTakeTheColourOfTheirPlaceInMyTeam()
        {
            StartBattleRoyale();
            // My id is 1 and the team holds 2 and 3. Player 3, logged in, takes its human's name
            // "Player3" and its place's colour 33E633FF. Player 2, never logged in, keeps the
            // team's name "Two" with FF8000FF.
            PlayerInformation.SetPlayerNetworkID("1");
            TeamInfosManager.MyTeamInfo_Create();
            TeamInfosManager.MyTeamInfo_AddPlayer("2", "Two", 0, -1, 0);
            TeamInfosManager.MyTeamInfo_AddPlayer("3", "Three", 0, -1, 0);
            var teammateManager = (TeammateManager)GameHost.Find("TeammateManager");
            teammateManager.Login(NewHuman("3", PlayerInformation.MyTeamID));
            teammateManager.Login(NewHuman("1", PlayerInformation.MyTeamID));

            HumanIdNameColor third = teammateManager.FindHumanIdNameColorByID("3");
            HumanIdNameColor second = teammateManager.FindHumanIdNameColorByID("2");

            Assert.Equal("[33E633FF]", third.textColor);
            Assert.Equal("Player3", third.name);
            Assert.Equal("[FF8000FF]", second.textColor);
            Assert.Equal("Two", second.name);
            // Static team values are cleared so later tests in the same process do not start
            // inside this team.
            TeamInfosManager.myTeamInfo = default(TeamInfo);
            PlayerInformation.MyTeamID = string.Empty;
            PlayerInformation.MyTeamChannel = string.Empty;
        }

        [Fact]
        public void TheDriversControllerSpeedsUpAndSteersTheCarUntilItIsDestroyed()
        {
            StartBattleRoyale();
            GameObject car = GameHost.CreateObject("Car", typeof(SimpleCarController), typeof(CarPlayerControl));
            // Initialized(true) is what lets the MobileController presses below reach this car's
            // controller.
            car.GetComponent<CarPlayerControl>().Initialized(true);
            var controller = car.GetComponent<SimpleCarController>();

            // Up and right are held together: after 2 s the speed must exceed 5, the yaw 10
            // degrees and the distance from the origin 5 units.
            GameHost.Press("MobileController", "ButtonDown_Up");
            GameHost.Press("MobileController", "ButtonDown_Right");
            GameHost.Wait(2f);

            Assert.True(controller.CurrentSpeed > 5f);
            Assert.True(car.transform.eulerAngles.y > 10f);
            Assert.True(car.transform.position.magnitude > 5f);

            // After BeDestroy, half a second is allowed to settle; then the car must not move for
            // a full second and its speed must read exactly 0.
            controller.BeDestroy();
            GameHost.Wait(0.5f);
            Vector3 stoppedAt = car.transform.position;
            GameHost.Wait(1f);
            Assert.Equal(stoppedAt, car.transform.position);
            Assert.Equal(0f, controller.CurrentSpeed);
        }

        [Fact]
        public void RescuingTheTutorialTeammatePassesTheTest()
        {
            StartBattleRoyale();
            Human mate = NewHuman("2", PlayerInformation.MyTeamID);
            // While the mate is down, TestPass stays 0. It turns 1 only after isFellDown is
            // cleared and the check has had a second to see it.
            mate.isFellDown = true;
            mate.gameObject.AddComponent<TestPassCheck>().Initialized(mate);
            GameHost.Wait(1f);
            Assert.Equal(0, PlayerInformation.TestPass);

            mate.isFellDown = false;
            GameHost.Wait(1f);

            Assert.Equal(1, PlayerInformation.TestPass);
        }
    
        [Fact]
        public void EachEffectGoesBackToItsOwnPoolAndIsUsedAgain()
        {
            StartBattleRoyale();
            foreach (GameObjectPool pool in new[] { GamePool.sparkParticlePool, GamePool.bulletSmokePool, GamePool.explosionPool, GamePool.rocketSmokePool,
                GamePool.sprayOfWaterPool, GamePool.bombingPool })
            {
                // For each of the six pools, an effect recycled through its ParticleControl must
                // be the very object that pool's next Spawn returns.
                GameObject effect = pool.Spawn();
                effect.GetComponent<ParticleControl>().Recycle();
                Assert.Same(effect, pool.Spawn());
            }
        }
    }
}
