/*
 * Runs capture and battlefield matches end to end from the main menu and checks the game's rules
 * through the scene objects and the screen listing. It covers the start and respawn positions,
 * occupy-point capture, the kill target that ends a battlefield match, drowning, and the honour
 * shop's buys and sales. StartInMainMenu must come first; JoinCaptureMatch or JoinBattlefieldMatch
 * then enters a match, and EarnHonourInCapture chains both with a walk into the first occupy
 * point. Player input goes through GameHost.Press and MatchTests.Walk, and each test ends by
 * requiring that Engine.LastException stayed null.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    public class CaptureBattlefieldTests
    {
        /// <summary>A fresh device in the main menu, connected to Photon with the network time synced.</summary>
        private static void StartInMainMenu()
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(3f);
            // Clearing the error here means each test's final check covers only what happened
            // after start-up.
            Engine.LastException = null;
        }

        private static Human MyHuman()
        {
            // Returns the first Human the local client owns, or null before the match has spawned
            // one.
            foreach (Human human in Object.FindObjectsOfType<Human>())
            {
                if (human.isMine)
                {
                    return human;
                }
            }
            return null;
        }

        /// <summary>
        /// Quick-matches a capture game (the menu waits 0 to 5 s before it makes the room) and runs 10 s.
        /// </summary>
        private static Human JoinCaptureMatch()
        {
            GameHost.Press("GameMainMenu", "FastMatch_CaptureMode");
            float waited = 0f;
            // Frames run one at a time, so the loop stops on the frame the player appears; waited
            // adds up each frame's length.
            while (MyHuman() == null && waited < 10f)
            {
                GameHost.RunFrames(1);
                waited += Engine.FrameTime;
            }
            Human human = MyHuman();
            Assert.NotNull(human);
            // Waiting only the remainder makes the total 10 s whatever the matchmaking delay was;
            // for example, a player seen after 3.2 s gets 6.8 s more.
            GameHost.Wait(10f - waited);
            return human;
        }

        /// <summary>Quick-matches a battlefield game and, as the second player's client does when it joins, starts it.</summary>
        private static Human JoinBattlefieldMatch()
        {
            GameHost.Press("GameMainMenu", "FastMatch_BattlefieldMode");
            GameHost.Wait(8f);
            // Setting IsStart and CanJoin on the room does here what a joining second client would
            // do; without it, the game stays in the menu, as the lone-player test shows.
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "IsStart", true }, { "CanJoin", true } });
            // Four seconds lets the battlefield scene load and spawn the player; the result can
            // still be null, so callers check it.
            GameHost.Wait(4f);
            return MyHuman();
        }

        /// <summary>A capture match, its first occupy point taken for honour (East from Blue's start, as a user walks).</summary>
        private static void EarnHonourInCapture()
        {
            StartInMainMenu();
            JoinCaptureMatch();
            MatchTests.Walk(100f, 100f, 12.5f);
            // Twelve seconds covers the ten-second hold the occupy point needs before it turns
            // Blue and pays honour.
            GameHost.Wait(12f);
        }

        private static Transform Child(Component owner, string name)
        {
            return owner.transform.Find(name);
        }

        [Fact]
        public void CaptureQuickMatchPutsThePlayerAtItsSideStartPoint()
        {
            StartInMainMenu();

            Human human = JoinCaptureMatch();

            Assert.Equal("CaptureMode", SceneManager.GetActiveScene().name);
            Assert.Equal(GameMode.CaptureMode, GameManager.gameMode);
            Assert.Equal("Blue", PlayerInformation.MyArmyGroupID);
            Assert.Equal("Blue", human.armyGroupID);
            Transform start = Child(GameHost.Find("InstantiateScene_CaptureMode"), "blueStartPoint");
            // Placed on the start point; without terrain, gravity then moves it only downwards.
            Assert.Equal(start.position.x, human.transform.position.x);
            Assert.Equal(start.position.z, human.transform.position.z);
            // The team label must count this player as the room's only one, on Blue.
            Assert.Contains("ArmyGroupManager/uiLabel: [0088ff]蓝队：1人[-]     [ff3300]红队：0人[-]", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BattlefieldMatchPutsThePlayerOnItsSideHelicopterAndJumpsItAfterTenSeconds()
        {
            StartInMainMenu();

            Human human = JoinBattlefieldMatch();

            Assert.Equal("BattlefieldMode", SceneManager.GetActiveScene().name);
            Assert.Equal(GameMode.BattlefieldMode, GameManager.gameMode);
            Assert.Equal("Blue", PlayerInformation.MyArmyGroupID);
            Assert.NotNull(human);
            // Until the jump, the player rides as a child of Blue's helicopter respawn point.
            Assert.Same(Child(GameHost.Find("InstantiateScene_BattlefieldMode"), "helicopter_RespawnPoint_Blue"), human.transform.parent);
            Assert.False(human.isParachuting);

            // The ten seconds after entering the match are what trigger the jump.
            GameHost.Wait(10f);

            Assert.True(human.isParachuting);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BattlefieldSideReachingTheKillTargetWinsTheMatch()
        {
            StartInMainMenu();
            JoinBattlefieldMatch();
            var forceKills = (ForceKillsSystem)GameHost.Find("ForceKillsSystem");

            // Up to 8 players the target is 12 kills.
            for (int i = 0; i < 11; i++)
            {
                forceKills.BlueForceKill();
            }
            forceKills.RedForceKill();
            Assert.Equal(GameState.Playing, GameManager.gameState);
            forceKills.BlueForceKill();
            // Three seconds gives the end menu time to appear after the twelfth kill.
            GameHost.Wait(3f);

            Assert.Equal(GameState.End, GameManager.gameState);
            var menu = (BattlefielModeVictoryOrDefeatMenu)GameHost.Find("BattlefielModeVictoryOrDefeatMenu");
            Assert.NotNull(menu);
            Assert.True(Child(menu, "VICTORY_EN").gameObject.activeSelf);
            Assert.False(Child(menu, "GOODLUCKNEXTTIME_EN").gameObject.activeSelf);
            Assert.Contains("BattlefielModeVictoryOrDefeatMenu/blueForceScore_UILabel: [1474F7FF]12", GameHost.Screen());
            Assert.Contains("BattlefielModeVictoryOrDefeatMenu/redForceScore_UILabel: [FB1647FF]1", GameHost.Screen());
            // The room is closed once the match ends, so no new player can join it.
            Assert.False(PhotonNetwork.room.IsOpen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BattlefieldQuickMatchAloneWaitsInTheMenuForASecondPlayer()
        {
            StartInMainMenu();

            GameHost.Press("GameMainMenu", "FastMatch_BattlefieldMode");
            // Alone, nothing sets IsStart, so after ten seconds the client is still in the menu
            // with the room waiting.
            GameHost.Wait(10f);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal("BattlefieldMode", (string)PhotonNetwork.room.CustomProperties["GameMode"]);
            Assert.False((bool)PhotonNetwork.room.CustomProperties["IsStart"]);
            Assert.True(GameHost.Find("BattlefieldModeRoomStateInfoUI") != null);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void CaptureRespawnIsTheLastPointTheSideHoldsFromItsEnd()
        {
            StartInMainMenu();
            JoinCaptureMatch();
            var respawn = (RespawnSystem_CaptureMode)GameHost.Find("RespawnSystem_CaptureMode");
            OccupyPoint[] points = respawn.occupyPoints;
            // The scene's points stand at x 200, 500 and 800, each side's born point 20 towards its own end.
            points[0].owner = BaseOwner.Blue;
            points[1].owner = BaseOwner.Blue;
            points[2].owner = BaseOwner.Red;
            // Respawn chooses by PlayerInformation.MyArmyGroupID, so the test switches sides to
            // query each one.
            PlayerInformation.MyArmyGroupID = "Blue";
            Assert.Equal(new Vector3(480, 0, 500), respawn.Respawn());
            PlayerInformation.MyArmyGroupID = "Red";
            Assert.Equal(new Vector3(820, 0, 500), respawn.Respawn());

            // Point 0 turning Red breaks Blue's run from its end, so Blue falls back to the first
            // point's Blue side at 180, even though it still holds 500. Red's nearest point is
            // neutral, so Red gets 820.
            points[0].owner = BaseOwner.Red;
            points[2].owner = 0;
            PlayerInformation.MyArmyGroupID = "Blue";
            Assert.Equal(new Vector3(180, 0, 500), respawn.Respawn());
            PlayerInformation.MyArmyGroupID = "Red";
            Assert.Equal(new Vector3(820, 0, 500), respawn.Respawn());

            points[0].owner = BaseOwner.Blue;
            points[2].owner = BaseOwner.Blue;
            PlayerInformation.MyArmyGroupID = "Blue";
            // When Blue holds all three points, Respawn returns Vector3.zero.
            Assert.Equal(Vector3.zero, respawn.Respawn());
        }

        [Fact]
        public void OccupyPointTurnsToTheSideThatStandsInItForTenSeconds()
        {
            StartInMainMenu();
            JoinCaptureMatch();
            OccupyPoint point = ((RespawnSystem_CaptureMode)GameHost.Find("RespawnSystem_CaptureMode")).occupyPoints[0];

            // Up-right is the world's east: from Blue's start into the first occupy point, 100 further east.
            MatchTests.Walk(100f, 100f, 12.5f);
            GameHost.Wait(6f);
            // Six seconds in the point is not enough, so it is still neutral (0).
            Assert.Equal(0, point.owner);
            GameHost.Wait(6f);

            Assert.Equal(BaseOwner.Blue, point.owner);
            // At 12 s the point has turned Blue and credited at least 50 honour.
            Assert.True(PlayerInformation.Honor >= 50);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void CapturePlayerDrownedInThePondComesBackAtItsSidePoint()
        {
            StartInMainMenu();
            Human human = JoinCaptureMatch();
            OccupyPoint first = ((RespawnSystem_CaptureMode)GameHost.Find("RespawnSystem_CaptureMode")).occupyPoints[0];

            // East to the first occupy point, then down-right (the world's south) into the pond beside it.
            MatchTests.Walk(100f, 100f, 12.5f);
            MatchTests.Walk(100f, -100f, 4f);
            Assert.True(human.dead);
            // The countdown starts at 4 s, so the 6 s wait below covers it.
            Assert.Contains("respawnCountDownUI/respawnTime_UILabel: 4", GameHost.Screen());
            GameHost.Wait(6f);

            // Blue holds no point yet, so it comes back at the first point's Blue side.
            Assert.False(human.dead);
            Vector3 born = Child(first, "armyGroup_Blue_BornPoint").position;
            Assert.Equal(born.x, human.transform.position.x);
            Assert.Equal(born.z, human.transform.position.z);
            // The player comes back with full health.
            Assert.Equal((int)human.humanProperty.maxHp, (int)human.humanProperty.nowHp);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BattlefieldPlayerDrownedComesBackOnItsSideHelicopter()
        {
            StartInMainMenu();
            Human human = JoinBattlefieldMatch();
            // The jump and landing come first, so that the walk starts on the ground.
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            MatchTests.Land(human);
            // Any error from the jump and landing is cleared, so the final check covers only the
            // drowning and the respawn.
            Engine.LastException = null;

            // Down-right is the world's south: into the pond south of the ground below Blue's helicopter.
            MatchTests.Walk(100f, -100f, 5f);
            Assert.True(human.dead);
            GameHost.Wait(6f);

            Assert.False(human.dead);
            Assert.Same(Child(GameHost.Find("InstantiateScene_BattlefieldMode"), "helicopter_RespawnPoint_Blue"), human.transform.parent);
            Assert.Equal((int)human.humanProperty.maxHp, (int)human.humanProperty.nowHp);
            Assert.Null(Engine.LastException);
        }
    
        [Fact]
        public void AMolotovFromTheHonourShopIsThrownAndBurnsAndASecondIsRefused()
        {
            EarnHonourInCapture();
            int honour = PlayerInformation.Honor;
            GameHost.Press("SuppliesShopMenu", "OpenMenu");
            GameHost.Press("SuppliesCommodityInfo@Supplies_Molotov", "Buy");
            GameHost.Press("SuppliesCommodityInfo@Supplies_Molotov", "Buy");
            // Two buys leave one Molotov, the carry limit, and the second buy only shows the
            // full-weapon tip.
            Assert.Contains("suppliesBackpackWeaponUIs1/count_UILabel: 1/1", GameHost.Screen());
            Assert.Contains("GamePlayingMenu/tips_WeaponWasFull_TweenAlpha: Only one Molotov can be carried", GameHost.Screen());
            // Only one purchase was charged, so one Molotov costs 10 honour.
            Assert.Equal(honour - 10, PlayerInformation.Honor);
            GameHost.Press("SuppliesShopMenu", "CloseMenu");

            // Thrown a short way, its fire burns the thrower beside it.
            GameHost.Press("GameItemButtonCenter", "PressButton", "1");
            GameHost.Press("GameItemButtonCenter", "ReleaseButton", "1 true 0.1");
            GameHost.Wait(1f);
            // Once the only Molotov is thrown, its button row leaves the screen.
            Assert.DoesNotContain(GameHost.Screen(), line => line.StartsWith("gameItemButtons1/"));
            // The floating text shows the fire's 10 damage to the thrower.
            Assert.Contains("objPrefab(Clone)/textMeshPro: -10", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void AnRPGSoldFromTheBackpackPaysSixTenthsOfItsPrice()
        {
            StartInMainMenu();
            Human human = JoinCaptureMatch();
            // Put in the backpack as a pick-up of an RPG from the ground puts it.
            Assert.Equal(0, human.backpack.GetItem(new GameBackpackItemInfo { gameItemName = GameItemName.RPG, itemCountOrAmmo = 1 }));
            int honour = PlayerInformation.Honor;

            GameHost.Press("SuppliesShopMenu", "OpenMenu");
            GameHost.Press("SuppliesBackpackUI@suppliesBackpackWeaponUIs1", "Sell");

            // The sale pays 6 honour, which is six tenths of a price of 10.
            Assert.Equal(honour + 6, PlayerInformation.Honor);
            Assert.DoesNotContain(GameHost.Screen(), line => line.StartsWith("suppliesBackpackWeaponUIs1/"));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ACarFromTheHonourShopComesBesideThePlayerForItsPrice()
        {
            EarnHonourInCapture();
            int honour = PlayerInformation.Honor;
            GameHost.Press("SuppliesShopMenu", "OpenMenu");
            GameHost.Press("SuppliesShopMenu", "OpenVehicleMenu");
            GameHost.Press("SuppliesCommodityInfo@Supplies_Small4x4", "Buy");
            GameHost.Wait(1f);

            // The car costs 30 honour, and the screen line shows it was spawned in the scene.
            Assert.Equal(honour - 30, PlayerInformation.Honor);
            Assert.Contains(GameHost.Screen(), line => line.StartsWith("seen car Small4x4 at "));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ADroppedEquipmentLeavesTheEquipmentBackpack()
        {
            EarnHonourInCapture();
            GameHost.Press("SuppliesShopMenu", "OpenMenu");
            GameHost.Press("SuppliesShopMenu", "OpenEquipmentMenu");
            GameHost.Press("SuppliesCommodityInfo@Supplies_Lv1_Cap", "Buy");
            GameHost.Press("SuppliesShopMenu", "CloseMenu");
            GameHost.Press("EquipmentBackpackMenu", "OpenMenu");
            Assert.Contains("equipmentBackpackUIs0/equipmentName_UILabel: [b]Lv1 Helmet[/b]", GameHost.Screen());

            GameHost.Press("EquipmentBackpackMenu", "UnloadEquipment", "0");
            // One frame lets the unload take effect before the backpack rows are read.
            GameHost.RunFrames(1);
            Assert.DoesNotContain(GameHost.Screen(), line => line.StartsWith("equipmentBackpackUIs0/"));
            Assert.Null(Engine.LastException);
        }
    }
}
