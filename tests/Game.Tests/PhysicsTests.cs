using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class PhysicsTests
    {
        /// <summary>
        /// A quick match's player jumps from the airplane, falls onto the ground and stands there; a car beside it is
        /// hit by the pistol's bullets, which fly to it and meet its body.
        /// </summary>
        [Fact]
        public void ThePlayerLandsAndStandsAndItsBulletsHitACar()
        {
            MainMenuStart.ByRegistering();
            GameHost.Press("GameMainMenu", "FastMatch_BattleRoyaleMode_OnePlayerPerTeam");
            GameHost.Wait(310f);
            var human = (Human)GameHost.Find("Human");
            Assert.True(human.transform.position.y > 100f);

            GameHost.Press("GameItemButtonCenter", "Parachuting");
            MatchTests.Land(human);
            GameHost.Wait(5f);
            Assert.Equal(0f, human.transform.position.y, 2);
            Assert.True(human.GetComponent<HumanControl>().isGrounded);

            Car car = ((CreateManager)GameHost.Find("CreateManager")).InstantiateCar(2, human.transform.position + Vector3.forward * 10f, Quaternion.identity);
            GameHost.Wait(1f);
            // A shot may go wide (the weapon's spread), so the player fires until one hits.
            for (int shot = 0; shot < 10 && car.nowHp == car.maxHp; shot++)
            {
                GameHost.Press("GameItemButtonCenter", "PressButton", "0");
                GameHost.Press("GameItemButtonCenter", "ReleaseButton", "0 true 0");
                GameHost.Wait(1f);
            }
            Assert.True(car.nowHp < car.maxHp);
            Assert.Null(Engine.LastException);
        }
    }
}
