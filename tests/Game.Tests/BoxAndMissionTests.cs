using System;
using cn.sharesdk.unity3d;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class BoxAndMissionTests
    {
        private static bool Shown(string typeName, string child)
        {
            return GameHost.Find(typeName).transform.Find(child).gameObject.activeInHierarchy;
        }

        [Fact]
        public void WaitingBoxOpensAtOnceForDiamonds()
        {
            MainMenuStart.ByRegistering();
            BoxesSystem.GetNewBox(2);
            PlayerInformation.Diamond = 20;

            GameHost.Press("GameBoxesMenu", "OpenMenu");
            Assert.Contains("GameBoxesMenu/time_UILabels0: 03:00:00", GameHost.Screen());
            GameHost.Press("GameBoxesMenu", "ClickBox1");
            Assert.Contains("UnlockBoxByDiamondWindows/needDiamond_UILabel: 18", GameHost.Screen());
            GameHost.Press("UnlockBoxByDiamondWindows", "Use");

            Assert.Equal(20 - 18 + 5, PlayerInformation.Diamond);
            Assert.Equal(300, PlayerInformation.Money);
            Assert.StartsWith("0|", BoxesSystem.GetBoxesData());
            Assert.Contains("GameBoxesMenu/rewardMoney_UILabel: +300", GameHost.Screen());
            Assert.Null(GameHost.Find("UnlockBoxByDiamondWindows"));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BoxRulesWaitPriceAndFreeOpening()
        {
            MainMenuStart.ByRegistering();
            string now = GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss");
            string fourHoursAgo = GameTime.Instance.NowTime().AddHours(-4).ToString("yyyy-M-d HH:mm:ss");
            // Slot 1: a level-2 box past its three hours; slot 2: a level-4 box that just arrived.
            BoxesSystem.SetBoxedData("2|" + fourHoursAgo + "/4|" + now + "/0|");
            PlayerInformation.Diamond = 10;

            GameHost.Press("GameBoxesMenu", "OpenMenu");
            Assert.Contains("GameBoxesMenu/time_UILabels0: Open", GameHost.Screen());
            Assert.True(Shown("GameBoxesMenu", "redPoint"));

            // Twelve hours at ten minutes a diamond; too few diamonds leave the box and the window.
            GameHost.Press("GameBoxesMenu", "ClickBox2");
            Assert.Contains("UnlockBoxByDiamondWindows/needDiamond_UILabel: 72", GameHost.Screen());
            GameHost.Press("UnlockBoxByDiamondWindows", "Use");
            Assert.Equal(10, PlayerInformation.Diamond);
            Assert.StartsWith("4|", BoxesSystem.GetBoxesData().Split('/')[1]);
            Assert.NotNull(GameHost.Find("UnlockBoxByDiamondWindows"));
            GameHost.Press("UnlockBoxByDiamondWindows", "Cancel");

            // The ready box opens for free.
            GameHost.Press("GameBoxesMenu", "ClickBox1");
            Assert.Equal(10 + 5, PlayerInformation.Diamond);
            Assert.Equal(300, PlayerInformation.Money);
            Assert.StartsWith("0|", BoxesSystem.GetBoxesData());
            Assert.False(Shown("GameBoxesMenu", "redPoint"));
        }

        [Fact]
        public void ActivityChestIsClaimedOnceAtItsPoints()
        {
            MainMenuStart.ByRegistering();
            PlayerActiveValueInformation.TodayActiveValue = 30;

            GameHost.Press("ActiveValueMenu", "OpenMenu");
            Assert.Contains("ActiveValueMenu/todayActiveValue_UILabel: 30", GameHost.Screen());
            Assert.True(Shown("ActiveValueMission", "getActiveValueButton"));
            GameHost.Press("ActiveValueMission", "GetActiveValue");
            // A second claim while the chest is shown is ignored.
            GameHost.Press("ActiveValueMission", "GetActiveValue");

            Assert.Equal(200, PlayerInformation.Money);
            Assert.Contains("ActiveValueMenu/rewardMoney_UILabel: +200", GameHost.Screen());
            GameHost.Press("ActiveValueMenu", "CloseRewards");
            Assert.False(Shown("ActiveValueMission", "getActiveValueButton"));
            Assert.Contains("activeValueMissions0/progress_UILabel: COMPLETED", GameHost.Screen());
            Assert.Equal(1, PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ChestBelowItsPointsOffersNoClaim()
        {
            MainMenuStart.ByRegistering();
            PlayerActiveValueInformation.TodayActiveValue = 29;

            GameHost.Press("ActiveValueMenu", "OpenMenu");

            Assert.False(Shown("ActiveValueMission", "getActiveValueButton"));
            Assert.True(Shown("ActiveValueMission", "progress_UILabel"));
        }

        [Fact]
        public void SharingTheGameSetsTheShareMissionOnlyWhenTheShareSucceeds()
        {
            MainMenuStart.ByRegistering();
            GameHost.Press("ShareGameMenu", "OpenMenu");

            GameHost.Press("ShareGameMenu", "ShareGame_Wechat");
            Assert.Equal(0, PlayerActiveValueInformation.IsShareGameToday_ActiveValue);
            Assert.True(Shown("ShareGameMenu", "redPoint"));

            ShareSDK.NextShareResult = ResponseState.Success;
            GameHost.Press("ShareGameMenu", "ShareGame_Wechat");
            Assert.Equal(1, PlayerActiveValueInformation.IsShareGameToday_ActiveValue);
            Assert.False(Shown("ShareGameMenu", "redPoint"));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void FreeGiftIsReadyForANewPlayerAndCreditsCoins()
        {
            MainMenuStart.ByRegistering();
            GameHost.Wait(2f);
            Assert.True(((FreeGiftTimer)GameHost.Find("FreeGiftTimer")).canGetGift);

            GameHost.Press("GameGiftMenu", "OpenMenu");
            GameHost.Press("GameGiftMenu", "GetGift");

            int coins = PlayerInformation.Money;
            Assert.InRange(coins, 150, 399);
            Assert.Contains("GameGiftMenu/getMoneyCount_UILabel: +" + coins, GameHost.Screen());
        }

        [Fact]
        public void FreeGiftTakenAnHourAgoWaitsTwoMoreHours()
        {
            GameHost.Start();
            PlayerInformation.SetFreeGiftTime(DateTime.Now.AddHours(-1).ToString());
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", "13800000000");
            GameHost.Wait(5f);

            var timer = (FreeGiftTimer)GameHost.Find("FreeGiftTimer");
            Assert.False(timer.canGetGift);
            Assert.InRange(timer.leftSecond, 7200 - 30, 7200);
        }

        [Fact]
        public void GiftCodeCreditsCoinsDiamondsAndASkin()
        {
            MainMenuStart.ByRegistering();
            var gifts = GameHost.CreateObject("GiftSystem", typeof(GiftSystem)).GetComponent<GiftSystem>();

            gifts.GetGift("SkinNum:2:1|Money:34|Diamond:50|XianYu:2");

            Assert.Equal(34, PlayerInformation.Money);
            Assert.Equal(50, PlayerInformation.Diamond);
            Assert.StartsWith("3|", PlayerInformation.GetOwnCharacters().Split('/')[2]);
            Assert.EndsWith("|2", PlayerInformation.GetOwnCharacters().Split('/')[6]);
        }
    }
}
