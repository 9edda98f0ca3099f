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

        /// <summary>Runs frames until the player's Human is on the airplane up in the air (at most 30 s).</summary>
        private static void WaitForTheMatch()
        {
            for (int frame = 0; frame < 900; frame++)
            {
                Component human = GameHost.Find("Human");
                if (human != null && human.transform.position.y >= 100f)
                {
                    return;
                }
                GameHost.RunFrames(1);
            }
        }

        /// <summary>
        /// From the main menu: the quick match force-starts for one player, who is on the airplane. The waiting room
        /// has no Human (PlayerCreater looks for ground the stand-in physics never hits), so its faults are cleared.
        /// </summary>
        private static Human EnterBattleRoyale()
        {
            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(300f);
            WaitForTheMatch();
            Engine.LastException = null;
            return (Human)GameHost.Find("Human");
        }

        /// <summary>Jumps, is steered over the spot and lands there on the ground.</summary>
        private static void JumpAndLandAt(Human human, Vector3 spot)
        {
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            human.transform.position = new Vector3(spot.x, human.transform.position.y, spot.z);
            Land(human);
        }

        /// <summary>
        /// A finger put on the joystick near its rest point (the screen's centre), dragged by the given screen offset
        /// and held for the given seconds, then lifted.
        /// </summary>
        public static void Walk(float dx, float dy, float seconds)
        {
            GameHost.Touch(TouchPhase.Began, 600f, 320f);
            GameHost.RunFrames(1);
            GameHost.Touch(TouchPhase.Moved, 600f + dx, 320f + dy);
            GameHost.Wait(seconds);
            GameHost.Touch(TouchPhase.Ended, 600f + dx, 320f + dy);
            GameHost.RunFrames(1);
        }

        /// <summary>Runs until the parachuting player stands on the ground (at most 30 s).</summary>
        public static void Land(Human human)
        {
            for (int second = 0; second < 30 && human.isParachuting; second++)
            {
                GameHost.Wait(1f);
            }
            Assert.False(human.isParachuting);
        }

        /// <summary>The car the map shows nearest to the spot (a car kept for an air drop has no body until it lands).</summary>
        public static Car NearestCar(Vector3 spot)
        {
            return Object.FindObjectsOfType<Car>().Where(c => c.GetComponentsInChildren<Collider>().Any(body => body.CompareTag("CarBody")))
                .OrderBy(c => (c.transform.position - spot).sqrMagnitude).First();
        }

        private static Human LandInTheLastSafeCircle()
        {
            StartAtMainMenu();
            Human human = EnterBattleRoyale();
            JumpAndLandAt(human, LastSafeSpot());
            return human;
        }

        private static PoisonGas Gas()
        {
            return Object.FindObjectOfType<PoisonGas>();
        }

        /// <summary>The centre of the gas's last safe circle, which lies inside every circle before it.</summary>
        private static Vector3 LastSafeSpot()
        {
            Vector3 spot = Gas().targetPositionOfStep[Gas().targetPositionOfStep.Length - 1];
            return new Vector3(spot.x, 0f, spot.z);
        }

        private static Vector3 FarOutsideTheGas()
        {
            return Gas().transform.position + new Vector3(3000f, -Gas().transform.position.y, 0f);
        }

        private static float MatchTime()
        {
            return (float)Object.FindObjectOfType<GameSyncTimer>().totalPassTime;
        }

        /// <summary>Runs the seconds with the human standing at the spot.</summary>
        private static void StandFor(Human human, Vector3 spot, float seconds)
        {
            human.transform.position = spot;
            for (float left = seconds; left > 0f && !human.dead; left -= 1f)
            {
                GameHost.Wait(Mathf.Min(1f, left));
            }
        }

        private static void StandUntilMatchTime(Human human, Vector3 spot, float seconds)
        {
            StandFor(human, spot, seconds - MatchTime());
        }

        private static T Private<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void BattleRoyaleMatchRunsFromTheMainMenuToGameOverAndBack()
        {
            StartAtMainMenu();

            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(8f);

            Assert.Equal("WaittingRoom", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.WaittingRoom, GameManager.gameState);
            Assert.Contains("GameStartCountdown/time_UILabel: Players not enough(at least 2 players)", GameHost.Screen());

            GameHost.Wait(300f);
            WaitForTheMatch();

            Assert.StartsWith("BigWorld", SceneManager.GetActiveScene().name);
            Assert.Equal(GameState.Playing, GameManager.gameState);
            Assert.Equal(GameMode.BattleRoyaleMode, GameManager.gameMode);
            Assert.Equal(1, PlayerInformation.StartGamePlayersCount);
            Assert.Equal(1, PlayerInformation.TotalPlayCount);
            // The waiting room has no Human (PlayerCreater looks for ground the stand-in physics never hits).
            Engine.LastException = null;
            Human human = (Human)GameHost.Find("Human");
            Assert.True(human.onPlane);

            GameHost.Press("GameItemButtonCenter", "Parachuting");
            Assert.False(human.onPlane);
            Assert.True(human.isParachuting);
            // Steered over the safe circle.
            human.transform.position = new Vector3(LastSafeSpot().x, human.transform.position.y, LastSafeSpot().z);
            Land(human);
            Assert.Equal(100, (int)human.humanProperty.nowHp);
            GameHost.Press("GameManager", "GamePause");
            GameHost.Press("GameManager", "GameResume");
            Assert.Equal(GameState.Playing, GameManager.gameState);

            StandFor(human, FarOutsideTheGas(), 200f);
            GameHost.Wait(3f);
            Assert.True(human.dead);
            Assert.Equal(GameState.End, GameManager.gameState);
            Assert.True(MatchTime() < 300f);
            Assert.Null(GameHost.Find("GetBoxWindows"));
            var screen = GameHost.Screen();
            Assert.Contains("GameOverMenu/survivor_UILabel: 1th", screen);
            Assert.Contains("GameOverMenu/encourage_UILabel: Good luck next time", screen);
            Assert.Contains("GameOverMenu/score_UILabel: Score:  0", screen);

            GameHost.Press("GameManager", "LeaveRoom");
            GameHost.Wait(3f);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Null(Engine.LastException);
            // The match leaves nothing running behind it: ten minutes of the menu pass in about a second, as before it.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            GameHost.Wait(600f);
            Assert.InRange(watch.Elapsed.TotalSeconds, 0, 10);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AMatchOfFiveMinutesEndsWithABoxOfferedForAnAdWhenOneIsReady(bool adReady)
        {
            Human human = LandInTheWhiteCircle();
            if (adReady)
            {
                Ads.AdNetwork.LoadTestAd();
            }
            // Kept in the white circle past five minutes of the match, then walked out of it into the gas (aside for a
            // second when something stands in the way).
            SteerTo("map safe area", 100f, _ => MatchTime() >= 300f);
            float last = 0f;
            for (int second = 0; second < 300 && !human.dead; second++)
            {
                var screen = GameHost.Screen();
                Vector2 way = Way("map safe area", screen).Value;
                bool blocked = way.magnitude - last < 1f;
                Vector2 away = AroundWater((blocked ? new Vector2(way.y, -way.x) : -way).normalized * 1000f, screen);
                last = blocked ? 0f : way.magnitude;
                Walk(away.x / away.magnitude * 200f, away.y / away.magnitude * 200f, 1f);
            }
            GameHost.Wait(1f);

            Assert.True(human.dead);
            Assert.NotNull(GameHost.Find("GetBoxWindows"));
            Assert.Null(GameHost.Find("GameOverMenu"));
            Assert.Equal(adReady, GameObject.Find("watchADGetBox") != null);
            Assert.Equal(!adReady, GameObject.Find("shareGameGetBox") != null);

            GameHost.Press("GetBoxWindows", adReady ? "Yes" : "No");
            GameHost.Wait(1f);

            Assert.Null(GameHost.Find("GetBoxWindows"));
            Assert.NotNull(GameHost.Find("GameOverMenu"));
            Assert.Equal(adReady, BoxesSystem.GetBoxesData().StartsWith("2|"));
            Assert.False(Ads.AdNetwork.IsReady());
            Assert.Null(Engine.LastException);
        }

        /// <summary>
        /// Kept in the white circle, the player sees no air drop on the screen or the map from its broadcast until it is
        /// released; then the map's sign stands where the crate is seen falling.
        /// </summary>
        [Fact]
        public void TheAirDropShowsFromItsReleaseAndItsSignMarksTheCrate()
        {
            LandInTheWhiteCircle();
            bool announced = false;
            bool released = false;
            SteerTo("map safe area", 100f, screen =>
            {
                announced |= screen.Any(line => line.EndsWith("空投飞机正在接近，请留意小地图"));
                released |= screen.Any(line => line.EndsWith("Air-drop has been released"));
                Assert.True(released || !screen.Any(line => line.Contains(" air drop at ")));
                return released;
            });
            Assert.True(announced);

            SteerTo("map air drop", 20f, screen => screen.Any(line => line.StartsWith("seen air drop at ")));
            var shown = GameHost.Screen();
            Vector2 crate = Point(shown.First(line => line.StartsWith("seen air drop at ")));
            Assert.Contains(shown.Where(line => line.StartsWith("map air drop at ")).Select(Point), sign => (sign - crate).magnitude < 2f);
        }

        /// <summary>
        /// Puts a finger on the joystick at its rest point (the screen's centre) and drags it toward the spot as the
        /// screen shows it (the screen's right is the world's +x -z, its top +x +z: the camera's 45 degrees), each
        /// second again, or aside for a second when something stands in the way, until the player is within the
        /// distance of the spot (at most 120 s).
        /// </summary>
        private static void WalkTo(Human human, Vector3 spot, float within)
        {
            GameHost.Touch(TouchPhase.Began, 639f, 359f);
            GameHost.RunFrames(1);
            Vector2 finger = Vector2.zero;
            float last = float.MaxValue;
            for (int second = 0; second < 120; second++)
            {
                Vector3 way = spot - human.transform.position;
                float left = new Vector2(way.x, way.z).magnitude;
                if (left <= within)
                {
                    break;
                }
                Vector2 toward = new Vector2(way.x - way.z, way.x + way.z).normalized;
                finger = new Vector2(639f, 359f) + AroundWater((last - left < 1f ? new Vector2(-toward.y, toward.x) : toward) * left * 20f).normalized * 200f;
                last = left;
                GameHost.Touch(TouchPhase.Moved, finger.x, finger.y);
                for (int frame = 0; frame < 30 && new Vector2(spot.x - human.transform.position.x, spot.z - human.transform.position.z).magnitude > within; frame++)
                {
                    GameHost.RunFrames(1);
                }
            }
            GameHost.Touch(TouchPhase.Ended, finger.x, finger.y);
            GameHost.RunFrames(1);
        }

        /// <summary>
        /// The way turned along the shore while the water the screen shows lies close ahead and before the way's end (the
        /// lake drowns a human), to the side nearer the way.
        /// </summary>
        private static Vector2 AroundWater(Vector2 way, System.Collections.Generic.List<string> screen = null)
        {
            string water = (screen ?? GameHost.Screen()).FirstOrDefault(line => line.StartsWith("seen water at "));
            Vector2 shore = water == null ? Vector2.zero : Point(water) - new Vector2(640f, 360f);
            if (water == null || shore.magnitude > Mathf.Min(200f, way.magnitude) || Vector2.Dot(shore, way) <= 0f)
            {
                return way;
            }
            Vector2 along = new Vector2(-shore.y, shore.x);
            return Vector2.Dot(along, way) >= 0f ? along : -along;
        }

        /// <summary>The point of a screen line "... at X Y[ radius R]".</summary>
        private static Vector2 Point(string line)
        {
            string[] xy = line.Substring(line.LastIndexOf(" at ") + 4).Split(' ');
            return new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
        }

        /// <summary>The way on the screen from the player's mark on the map to the nearest line "{mark} at X Y", or null.</summary>
        private static Vector2? Way(string mark, System.Collections.Generic.List<string> screen = null)
        {
            screen = screen ?? GameHost.Screen();
            Vector2 player = Point(screen.First(line => line.StartsWith("map player at ")));
            var shown = screen.Where(line => line.StartsWith(mark + " at ")).Select(Point).OrderBy(p => (p - player).sqrMagnitude).ToList();
            return shown.Count > 0 ? shown[0] - player : (Vector2?)null;
        }

        /// <summary>The way from the red circle's centre to the player while a bomb there can reach the player, or null.</summary>
        private static Vector2? InTheBombingZone(System.Collections.Generic.List<string> screen)
        {
            string zone = screen.FirstOrDefault(line => line.StartsWith("map bombing zone at "));
            Vector2? way = zone == null ? null : Way("map bombing zone", screen);
            // A bomb reaches 10 units, about 200 pixels, beyond the circle.
            return way != null && way.Value.magnitude < float.Parse(zone.Substring(zone.LastIndexOf(' ') + 1)) + 200f ? -way : null;
        }

        /// <summary>
        /// Drags the joystick, up to half a second at a time, toward the nearest "{mark}" the screen shows ("seen AK47",
        /// "map safe area"; the same way while the picture, zooming in, does not hold it), until arrived says so,
        /// waiting while the player is within the pixels of it. Out of a red circle on the map first, as its warning asks.
        /// Each step reads the screen once, for arrived and the way.
        /// </summary>
        private static void SteerTo(string mark, float within, System.Func<System.Collections.Generic.List<string>, bool> arrived)
        {
            Vector2 way = Vector2.zero;
            for (int step = 0; step < 2000; step++)
            {
                var screen = GameHost.Screen();
                if (arrived(screen))
                {
                    break;
                }
                way = Way(mark, screen) ?? way;
                Vector2? away = InTheBombingZone(screen);
                if (away == null && way.magnitude <= within)
                {
                    // A parachute drifts on a while after the finger lifts.
                    GameHost.Wait(0.2f);
                    continue;
                }
                Vector2 go = AroundWater(away ?? way, screen);
                Walk(go.x / go.magnitude * 200f, go.y / go.magnitude * 200f, away != null ? 0.5f : Mathf.Clamp(way.magnitude / 300f, 0.1f, 0.5f));
            }
        }

        /// <summary>
        /// From the main menu into a quick match: the player jumps where the airplane passes nearest the white circle's
        /// centre, as the minimap shows them, and steers the parachute into it.
        /// </summary>
        private static Human LandInTheWhiteCircle()
        {
            StartAtMainMenu();
            Human human = EnterBattleRoyale();
            float last = float.MaxValue;
            for (int second = 0; second < 90; second++)
            {
                float left = Way("map safe area").Value.magnitude;
                if (left > last)
                {
                    break;
                }
                last = left;
                GameHost.Wait(1f);
            }
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            SteerTo("map safe area", 20f, _ => !human.isParachuting);
            return human;
        }

        /// <summary>
        /// A quick match as a user plays it from the screen: the player steers the parachute onto the weapon the screen
        /// shows nearest, walks to it, picks it up (its slot shows it) and fires it, then walks to a car the map placed
        /// and fires the pistol at it until it burns.
        /// </summary>
        [Fact]
        public void APlayerLandsBesideAnItemPicksItUpFiresItAndBurnsACarOfTheMap()
        {
            StartAtMainMenu();
            Human human = EnterBattleRoyale();
            // Jumps once a weapon of the map shows near below the airplane (the parachute glides some 200 units, 240 pixels
            // from that height), and steers onto it.
            string[] weapons = Enumerable.Range((int)GameItemName.Shotgun, GameItemName.SniperRifle2 - GameItemName.Shotgun + 1).Select(n => "seen " + (GameItemName)n + " at ").ToArray();
            string near = null;
            for (int second = 0; second < 60 && near == null; second++)
            {
                GameHost.Wait(1f);
                var screen = GameHost.Screen();
                Vector2 plane = Point(screen.First(line => line.StartsWith("map player at ")));
                near = screen.FirstOrDefault(line => weapons.Any(line.StartsWith) && (Point(line) - plane).magnitude < 200f);
            }
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            string name = near.Split(' ')[1];
            SteerTo("seen " + name, 5f, _ => !human.isParachuting);
            Land(human);
            var buttons = (GameItemButtonCenter)GameHost.Find("GameItemButtonCenter");
            SteerTo("seen " + name, 10f, _ => buttons.pickItemButton.isShow);
            Assert.True(buttons.pickItemButton.isShow);

            GameHost.Press("GameItemButtonCenter", "PickItem");
            GameHost.RunFrames(1);
            // The slot shows the weapon's picture (the sniper rifles' are AWP and SG550) and the magazine it came with.
            Assert.Equal(name == "SniperRifle" ? "AWP" : name == "SniperRifle2" ? "SG550" : name,
                buttons.gameItemButtons[1].GetComponentInChildren<UISprite>().spriteName);
            int rounds = name == "Shotgun" ? 2 : name == "AK47" ? 12 : name == "GatlingGun" ? 15 : name == "SniperRifle" ? 2 : 3;
            Assert.Contains("gameItemButtons1/itemCount_UILabel: " + Mathf.Min(rounds, 12) + "/" + rounds, GameHost.Screen());
            // Fired until empty, the weapon is thrown away and its slot emptied.
            for (int shot = 0; shot < 30 && GameHost.Screen().Any(line => line.StartsWith("gameItemButtons1/")); shot++)
            {
                buttons.ReleaseButton(1, true, 0f);
                GameHost.Wait(1f);
            }
            Assert.DoesNotContain(GameHost.Screen(), line => line.StartsWith("gameItemButtons1/"));

            // Walked to the nearest car, the player faces it: the pistol's bullets hit it, their damage shows over it (once
            // the car has found itself on the screen, which it checks less often the farther it was), until it burns.
            Car car = NearestCar(human.transform.position);
            WalkTo(human, car.transform.position, 8f);
            GameHost.Wait(10f);
            bool hitShown = false;
            for (int shot = 0; shot < 30 && !car.beDestroy; shot++)
            {
                buttons.ReleaseButton(0, true, 0f);
                GameHost.RunFrames(3);
                hitShown |= GameHost.Screen().Any(line => line.Contains("textMeshPro: -"));
                GameHost.Wait(0.5f);
            }
            GameHost.Wait(1f);

            Assert.True(hitShown);
            Assert.True(car.beDestroy);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ATouchHeldOnTheJoystickWalksThePlayerUntilItEnds()
        {
            StartAtMainMenu();
            Human human = EnterBattleRoyale();
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            Land(human);
            GameHost.Wait(1f);
            Vector3 landed = human.transform.position;

            // Left of the joystick's rest point (the screen's centre), in the lower left quarter the joystick takes.
            GameHost.Touch(TouchPhase.Began, 140f, 350f);
            GameHost.Wait(2f);
            Vector3 walked = human.transform.position;
            GameHost.Touch(TouchPhase.Ended, 140f, 350f);
            GameHost.RunFrames(1);
            Vector3 stopped = human.transform.position;
            GameHost.Wait(2f);

            // The screen's left is the world's -x +z (the joystick's direction turned by the camera's 45 degrees),
            // walked at 8 units a second.
            Assert.InRange(walked.x - landed.x, -13f, -9f);
            Assert.InRange(walked.z - landed.z, 9f, 13f);
            Assert.Equal(landed.y, walked.y, 1);
            Assert.Equal(stopped, human.transform.position);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void PoisonGasHurtsOnlyThoseOnTheGroundOutsideTheSafeCircle()
        {
            StartAtMainMenu();
            Human human = EnterBattleRoyale();
            human.transform.position = FarOutsideTheGas() + Vector3.up * 200f;
            GameHost.Wait(5f);
            Assert.Equal(100, (int)human.humanProperty.nowHp);

            JumpAndLandAt(human, LastSafeSpot());
            StandUntilMatchTime(human, LastSafeSpot(), 120f);
            Assert.Equal(100, (int)human.humanProperty.nowHp);

            int damage = Mathf.RoundToInt(100 * Gas().GetNowStepDamage());
            StandFor(human, FarOutsideTheGas(), 10.5f);
            Assert.InRange((int)human.humanProperty.nowHp, 100 - 10 * damage, 100 - 9 * damage);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BombsHitWhoStandsWhereTheyFallUntilTheBombingKills()
        {
            Human human = LandInTheLastSafeCircle();
            var bombing = Object.FindObjectOfType<BombingSystem>();
            // A small match runs its plan extraPassTime ahead; the next zone to come is nowZone.
            int zone = Private<int>(bombing, "nowZone");
            float start = Private<float[]>(bombing, "zoneStartTimes")[zone] - Object.FindObjectOfType<GameSyncTimer>().extraPassTime;
            StandUntilMatchTime(human, LastSafeSpot(), start - 1f);
            Assert.Equal(100, (int)human.humanProperty.nowHp);

            // Every client draws the zone's bomb points from the zone's shared seed, in order.
            var points = new System.Random(Private<int[]>(bombing, "zoneSeeds")[zone]);
            Vector3 center = Private<Vector3[]>(bombing, "zoneCenters")[zone];
            float zoneRadius = Private<float>(bombing, "zoneRadius");
            for (int bomb = 0; bomb < 40 && !human.dead; bomb++)
            {
                float angle = (float)(points.NextDouble() * 2.0 * Mathf.PI);
                float distance = (float)(points.NextDouble() * zoneRadius);
                human.transform.position = center + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * distance;
                while (Private<int>(bombing, "nowBomb") <= bomb)
                {
                    GameHost.RunFrames(1);
                }
                if (bomb == 0)
                {
                    Assert.Equal(60, (int)human.humanProperty.nowHp);
                }
            }

            Assert.True(human.dead);
            Assert.Equal(DeathCauses.Bombing, Private<DeathCauses>(human, "lastDeathCauses"));
            Assert.Equal(GameState.End, GameManager.gameState);
            Assert.Null(Engine.LastException);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheScoreTakenAtTheStartComesBackOnlyWhenTheMatchIsPlayedToItsEnd(bool leaveEarly)
        {
            StartAtMainMenu();
            PlayerInformation.TotalScore = 650;
            Human human = EnterBattleRoyale();

            Assert.Equal(4, PlayerInformation.Level);
            Assert.Equal(644, PlayerInformation.TotalScore);

            JumpAndLandAt(human, LastSafeSpot());
            if (leaveEarly)
            {
                GameHost.Press("GameManager", "LeaveRoom");
                GameHost.Wait(2f);
            }
            else
            {
                StandFor(human, FarOutsideTheGas(), 200f);
                GameHost.Wait(3f);
            }

            Assert.Equal(GameState.End, GameManager.gameState);
            Assert.Equal(leaveEarly ? 644 : 650, PlayerInformation.TotalScore);
            var screen = GameHost.Screen();
            // One who leaves still counts among the survivors.
            Assert.Contains("GameOverMenu/survivor_UILabel: " + (leaveEarly ? "2th" : "1th"), screen);
            Assert.Contains("GameOverMenu/score_UILabel: Score:  " + (leaveEarly ? -6 : 0), screen);
        }

        [Fact]
        public void LeavingTheWaitingRoomGoesBackToTheMainMenu()
        {
            StartAtMainMenu();
            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(8f);
            Assert.Equal("WaittingRoom", SceneManager.GetActiveScene().name);

            GameHost.Press("GameManager", "LeaveRoom");
            GameHost.Wait(3f);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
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
        public void TutorialPlayedFromTheMainMenuOpensThePassMenuAndIsSavedAsFinished()
        {
            StartAtMainMenu();
            GameHost.Press("GameMainMenu", "EnterTutorialScene");
            GameHost.Wait(5f);
            Assert.Contains("tutorials_en0/move_UILabel: Move with the joystick: up-left to the wall, then up-right along it to the corner", GameHost.Screen());

            // Up-left is the world's north and up-right its east: to the north wall, then along it to the corner,
            // passing the enemy on the way.
            Walk(-100f, 100f, 6f);
            Walk(100f, 100f, 7f);
            Assert.Contains("objPrefab(Clone)/name_UILabel: Red HP is Enemy", GameHost.Screen());
            GameHost.Press("Tutorial", "CloseTutorial");
            GameHost.Press("GameItemButtonCenter", "PickItem");
            GameHost.RunFrames(1);
            Assert.Contains("gameItemButtons1/itemCount_UILabel: 12/30", GameHost.Screen());
            GameHost.Press("Tutorial", "CloseTutorial");
            for (int shot = 0; shot < 12; shot++)
            {
                GameHost.Press("GameItemButtonCenter", "ReleaseButton", "1 true 0");
                GameHost.Wait(0.6f);
            }
            GameHost.Press("Tutorial", "CloseTutorial");
            // Down-left is the world's west: back along the wall, to the downed teammate.
            Walk(-100f, -100f, 8f);
            Assert.DoesNotContain("objPrefab(Clone)/name_UILabel: Red HP is Enemy", GameHost.Screen());
            Assert.Contains("objPrefab(Clone)/name_UILabel: Orange HP can rescue", GameHost.Screen());
            GameHost.Press("GameItemButtonCenter", "Rescue");
            GameHost.Wait(12f);
            GameHost.Press("Tutorial", "CloseTutorial");

            Assert.Contains("GameTestPassMenu/pass: PASS", GameHost.Screen());
            Assert.Null(GameHost.Find("Tutorial"));
            Assert.Equal(1, PlayerInformation.TestPass);
            Assert.True(PlayerInformation.IsTutorialFinish);
            Assert.Null(Engine.LastException);
        }
    }
}
