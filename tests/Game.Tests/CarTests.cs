using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class CarTests
    {
        /// <summary>
        /// From the main menu into a quick match, jumped, steered to land beside the car of the map nearest to the
        /// airplane, and in its driver's seat.
        /// </summary>
        private static Car GetIntoACarOfTheMap(out Human human)
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(5f);
            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(300f);
            for (int frame = 0; frame < 900 && (GameHost.Find("Human") == null || GameHost.Find("Human").transform.position.y < 100f); frame++)
            {
                GameHost.RunFrames(1);
            }
            Engine.LastException = null;
            human = (Human)GameHost.Find("Human");
            Car car = MatchTests.NearestCar(human.transform.position);
            GameHost.Press("GameItemButtonCenter", "Parachuting");
            human.transform.position = new Vector3(car.transform.position.x + 3f, human.transform.position.y, car.transform.position.z);
            MatchTests.Land(human);
            GameHost.RunFrames(2);
            Assert.True(((GameItemButtonCenter)GameHost.Find("GameItemButtonCenter")).getOnCarButton.isShow);
            GameHost.Press("GameItemButtonCenter", "GetOnCar");
            GameHost.RunFrames(1);
            return car;
        }

        private static PoisonGas Gas()
        {
            return Object.FindObjectOfType<PoisonGas>();
        }

        [Fact]
        public void APlayerGetsIntoACarDrivesItAndGetsOut()
        {
            Human human;
            Car car = GetIntoACarOfTheMap(out human);
            Vector3 parked = car.transform.position;

            Assert.Same(car, human.nowCar);
            Assert.True(car.hasDriver);

            GameHost.Press("MobileController", "ButtonDown_Up");
            GameHost.Wait(3f);
            GameHost.Press("MobileController", "ButtonUp_Up");
            GameHost.Wait(1f);

            Vector3 driven = car.transform.position - parked;
            Assert.InRange(Vector3.Dot(driven, Vector3.forward), 20f, 60f);
            Assert.Equal(car.transform.position, human.transform.position);

            GameHost.Press("GameItemButtonCenter", "GetOffCar");
            GameHost.RunFrames(1);
            Assert.Null(human.nowCar);
            Assert.False(car.hasDriver);
            Assert.Null(human.transform.parent);

            // Left alone, the car coasts to a stop and no longer follows the controls.
            GameHost.Wait(6f);
            Vector3 left = car.transform.position;
            GameHost.Press("MobileController", "ButtonDown_Up");
            GameHost.Wait(2f);
            GameHost.Press("MobileController", "ButtonUp_Up");
            Assert.Equal(left, car.transform.position);
            Assert.Null(Engine.LastException);
        }

        /// <summary>
        /// In the tutorial a player walks to its car (north to the wall, east along it to the corner, past the enemy,
        /// back west and south), drives it a little, gets off and fires at it; then drives on towards the enemy.
        /// </summary>
        [Fact]
        public void TheTutorialCarLeftStandsOnTheLawnAndTheEnemyFiresAtItsDriver()
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(5f);
            GameHost.Press("GameMainMenu", "EnterTutorialScene");
            GameHost.Wait(5f);
            MatchTests.Walk(-100f, 100f, 6f);
            MatchTests.Walk(100f, 100f, 7f);
            MatchTests.Walk(-100f, -100f, 3.7f);
            MatchTests.Walk(100f, -100f, 8f);
            Car car = Object.FindObjectOfType<Car>();
            GameHost.Press("GameItemButtonCenter", "GetOnCar");
            GameHost.Press("MobileController", "ButtonDown_Up");
            GameHost.Wait(1f);
            GameHost.Press("MobileController", "ButtonUp_Up");
            GameHost.Wait(3f);

            // Got off beside the car, the player turns to it (west) and fires the pistol: the car stays on the lawn and is hit.
            GameHost.Press("GameItemButtonCenter", "GetOffCar");
            GameHost.Wait(1f);
            Assert.Equal(0f, car.transform.position.y, 2);
            MatchTests.Walk(-100f, -100f, 0.2f);
            GameHost.Press("GameItemButtonCenter", "ReleaseButton", "0 true 0");
            GameHost.RunFrames(3);
            // The pistol's 20, or 24 on a critical hit.
            int shot = (int)car.nowHp;
            Assert.InRange(shot, 76, 80);
            Assert.Contains("objPrefab(Clone)/textMeshPro: -" + (100 - shot), GameHost.Screen());

            // Driven on to within the enemy's 40 units, the car is what the enemy fires at (a shot may miss).
            GameHost.Press("GameItemButtonCenter", "GetOnCar");
            GameHost.Press("MobileController", "ButtonDown_Up");
            GameHost.Wait(1f);
            GameHost.Press("MobileController", "ButtonUp_Up");
            for (int second = 0; second < 10 && (int)car.nowHp == shot; second++)
            {
                GameHost.Wait(1f);
            }
            Assert.True((int)car.nowHp < shot);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ACarInThePoisonGasTakesTheDamageUntilItExplodesAndThrowsItsDriverOut()
        {
            Human human;
            Car car = GetIntoACarOfTheMap(out human);
            int damage = Mathf.RoundToInt((int)car.maxHp * Gas().GetNowStepDamage());

            int driverHp = (int)human.humanProperty.nowHp;
            car.transform.position = Gas().transform.position + new Vector3(3000f, -Gas().transform.position.y, 0f);
            GameHost.Wait(10.5f);
            Assert.InRange((int)car.nowHp, (int)car.maxHp - 10 * damage, (int)car.maxHp - 9 * damage);
            Assert.Equal(driverHp, (int)human.humanProperty.nowHp);

            for (int second = 0; second < 600 && !car.beDestroy; second++)
            {
                GameHost.Wait(1f);
            }
            Assert.True(car.beDestroy);
            Assert.Null(human.nowCar);
            Assert.Null(human.transform.parent);
            Assert.False(car.hasDriver);
            // The driver lives through the explosion that throws it out.
            int thrownOut = (int)human.humanProperty.nowHp;
            Assert.False(human.dead);

            // Out of the car, the gas reaches the player; the wreck is gone after ten seconds.
            GameHost.Wait(10.5f);
            Assert.True(human.humanProperty.nowHp < thrownOut);
            Assert.True(car == null);
            Assert.Null(Engine.LastException);
        }
    }
}
