/*
 * Drives the main menu's reward features for a new player and checks the results both in the
 * screen listing and in the saved player values. The features covered are timed boxes opened free
 * or for diamonds, the activity menu's missions and daily chests, sharing, the free coin gift and
 * gift strings. Each test starts from MainMenuStart.ByRegistering or GameHost.Start, taps buttons
 * with GameHost.Press and moves time with Wait or RunFrames. It then reads GameHost.Screen, whose
 * lines take the form object path, colon, shown text. The helpers find a menu's child or an
 * activity row by object name, so the row numbers used here must match the names the activity menu
 * gives its rows.
 */
using System;
using System.Collections.Generic;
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
            // activeInHierarchy is true only when the child and every parent above it are active,
            // so a child hidden by a closed menu counts as not shown.
            return GameHost.Find(typeName).transform.Find(child).gameObject.activeInHierarchy;
        }

        /// <summary>The activity menu's row: 0 the login mission, 1 the share mission, 18 to 22 the daily chests.</summary>
        private static ActiveValueMission Row(int index)
        {
            // Rows are found by their object name, which is activeValueMissions followed by the
            // row index.
            return GameObject.Find("activeValueMissions" + index).GetComponent<ActiveValueMission>();
        }

        private static bool ClaimShown(int row)
        {
            // The claim button is visible only while a reward can be taken; below the points, or
            // once claimed, the row hides it.
            return Row(row).getActiveValueButton.activeInHierarchy;
        }

        /// <summary>A tap on a row's claim button.</summary>
        private static void Claim(int row)
        {
            // The part after @ picks the one row's object, because every row carries the same
            // ActiveValueMission component; the unqualified press in the login test reached row 0,
            // as its asserts show.
            GameHost.Press("ActiveValueMission@activeValueMissions" + row, "GetActiveValue");
            // One frame runs after the tap so that the assertions that follow read the state the
            // claim left behind.
            GameHost.RunFrames(1);
        }

        [Fact]
        public void WaitingBoxOpensAtOnceForDiamonds()
        {
            // As the money asserts across these tests imply, the registered player starts with no
            // coins and no diamonds.
            MainMenuStart.ByRegistering();
            BoxesSystem.GetNewBox(2);
            PlayerInformation.Diamond = 20;

            GameHost.Press("GameBoxesMenu", "OpenMenu");
            // A level-2 box waits three hours, which is 180 minutes; at ten minutes a diamond,
            // that gives the 18 asked for below.
            Assert.Contains("boxes0/time_UILabels0: 03:00:00", GameHost.Screen());
            GameHost.Press("GameBoxesMenu", "ClickBox1");
            Assert.Contains("UnlockBoxByDiamondWindows/needDiamond_UILabel: 18", GameHost.Screen());
            GameHost.Press("UnlockBoxByDiamondWindows", "Use");

            // 20 held, minus the 18 paid, plus the 5 diamonds the opened box gives, leaves 7.
            Assert.Equal(20 - 18 + 5, PlayerInformation.Diamond);
            Assert.Equal(300, PlayerInformation.Money);
            // The opened slot is written back as 0|, the form an empty slot takes in the box data.
            Assert.StartsWith("0|", BoxesSystem.GetBoxesData());
            Assert.Contains("rewards/rewardMoney_UILabel: +300", GameHost.Screen());
            Assert.Null(GameHost.Find("UnlockBoxByDiamondWindows"));
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void BoxRulesWaitPriceAndFreeOpening()
        {
            MainMenuStart.ByRegistering();
            // Both stamps come from GameTime.Instance, so the four-hour gap holds whatever time
            // the game clock reads.
            string now = GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss");
            string fourHoursAgo = GameTime.Instance.NowTime().AddHours(-4).ToString("yyyy-M-d HH:mm:ss");
            // Slot 1: a level-2 box past its three hours; slot 2: a level-4 box that just arrived.
            BoxesSystem.SetBoxedData("2|" + fourHoursAgo + "/4|" + now + "/0|");
            PlayerInformation.Diamond = 10;

            GameHost.Press("GameBoxesMenu", "OpenMenu");
            // Four hours is past the level-2 box's three, so its label shows Open and the menu's
            // red point marks a box ready.
            Assert.Contains("boxes0/time_UILabels0: Open", GameHost.Screen());
            Assert.True(Shown("GameBoxesMenu", "redPoint"));

            // Twelve hours at ten minutes a diamond; too few diamonds leave the box and the window.
            GameHost.Press("GameBoxesMenu", "ClickBox2");
            // 12 hours is 720 minutes; 720 divided by 10 gives 72.
            Assert.Contains("UnlockBoxByDiamondWindows/needDiamond_UILabel: 72", GameHost.Screen());
            GameHost.Press("UnlockBoxByDiamondWindows", "Use");
            Assert.Equal(10, PlayerInformation.Diamond);
            // Index 1 is slot 2, which must still hold the level-4 box after the refused purchase.
            Assert.StartsWith("4|", BoxesSystem.GetBoxesData().Split('/')[1]);
            Assert.NotNull(GameHost.Find("UnlockBoxByDiamondWindows"));
            GameHost.Press("UnlockBoxByDiamondWindows", "Cancel");

            // The ready box opens for free and leaves its slot empty; the waiting one keeps its time.
            GameHost.Press("GameBoxesMenu", "ClickBox1");
            // A free opening gives the same 5 diamonds and 300 coins as one bought with diamonds.
            Assert.Equal(10 + 5, PlayerInformation.Diamond);
            Assert.Equal(300, PlayerInformation.Money);
            Assert.StartsWith("0|", BoxesSystem.GetBoxesData());
            // With the only ready box opened, nothing is left to mark.
            Assert.False(Shown("GameBoxesMenu", "redPoint"));
            List<string> screen = GameHost.Screen();
            Assert.DoesNotContain(screen, line => line.StartsWith("boxes0/"));
            Assert.Contains("boxes1/time_UILabels1: 12:00:00", screen);
        }

        [Fact]
        public void MainMenuChecksTheBoxesOnceItsClockSyncsLate()
        {
            MainMenuStart.ByRegistering();
            // One level-2 box, four hours old, in the first slot, and two empty slots.
            BoxesSystem.SetBoxedData("2|" + GameTime.Instance.NowTime().AddHours(-4).ToString("yyyy-M-d HH:mm:ss") + "/0|/0|");
            // The working clock is kept so it can be put back once the first time request has
            // failed.
            Func<DateTime> clock = GameHost.Server.Clock;
            // The server fails its first answer of the time, so the clock syncs on the retry 3 s later.
            GameHost.Server.Clock = () => { throw new TimeoutException(); };
            GameHost.LoadScene("MainMenu");
            // Two seconds falls before the 3 s retry, so the failing clock is still in place for
            // the first request only.
            GameHost.Wait(2f);
            GameHost.Server.Clock = clock;
            // The total reaches 6 s, past the retry, so the clock has synced and the boxes have
            // been checked.
            GameHost.Wait(4f);

            // The label is read from the menu's own component, which reaches it even when the menu
            // is not listed on screen.
            Transform menu = ((MainMenuSceneInitialied)GameHost.Find("MainMenuSceneInitialied")).gameBoxesMenu.transform;
            Assert.Equal("Open", menu.Find("boxes0/time_UILabels0").GetComponent<UILabel>().text);
            Assert.True(menu.Find("redPoint").gameObject.activeSelf);
        }

        [Fact]
        public void ActivityChestIsClaimedOnceAtItsPoints()
        {
            MainMenuStart.ByRegistering();
            // 30 is exactly the first chest's threshold, on row 18; the next chest, on row 19,
            // needs more.
            PlayerActiveValueInformation.TodayActiveValue = 30;

            GameHost.Press("ActiveValueMenu", "OpenMenu");
            Assert.Contains("ActiveValueMenu/todayActiveValue_UILabel: 30", GameHost.Screen());
            Assert.True(ClaimShown(18));
            Assert.False(ClaimShown(19));
            Claim(18);
            // A second claim while the chest is shown is ignored.
            Claim(18);

            // The 30-point chest pays 200 coins, credited only once despite the two taps.
            Assert.Equal(200, PlayerInformation.Money);
            Assert.Contains("rewards/rewardMoney_UILabel: +200", GameHost.Screen());
            GameHost.Press("ActiveValueMenu", "CloseRewards");
            Assert.DoesNotContain("rewards/rewardMoney_UILabel: +200", GameHost.Screen());
            Assert.False(ClaimShown(18));
            Assert.Contains("activeValueMissions18/progress_UILabel: COMPLETED", GameHost.Screen());
            // The saved flag for the 30-point chest is set to 1 once it is claimed.
            Assert.Equal(1, PlayerActiveValueInformation.IsGetActiveValue30ByToday_ActiveValue);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void ChestBelowItsPointsOffersNoClaim()
        {
            MainMenuStart.ByRegistering();
            // One point below the chest's 30, so the row shows its progress label instead of the
            // claim button.
            PlayerActiveValueInformation.TodayActiveValue = 29;

            GameHost.Press("ActiveValueMenu", "OpenMenu");

            Assert.False(ClaimShown(18));
            Assert.True(Row(18).progress_UILabel.gameObject.activeInHierarchy);
        }

        [Fact]
        public void LoginMissionIsClaimedOnceForFivePoints()
        {
            MainMenuStart.ByRegistering();

            GameHost.Press("ActiveValueMenu", "OpenMenu");
            Assert.True(ClaimShown(0));
            GameHost.Press("ActiveValueMission", "GetActiveValue");

            // The login mission adds its 5 points to both the day's total and the week's total.
            Assert.Contains("ActiveValueMenu/todayActiveValue_UILabel: 5", GameHost.Screen());
            Assert.Contains("ActiveValueMenu/weekActiveValue_UILabel: 5", GameHost.Screen());
            Assert.Contains("activeValueMissions0/progress_UILabel: COMPLETED", GameHost.Screen());
            Assert.False(ClaimShown(0));
            Assert.Equal(1, PlayerActiveValueInformation.IsGetLogin_ActiveValue);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void SharingTheGameCompletesTheShareMission()
        {
            MainMenuStart.ByRegistering();
            GameHost.Press("ShareGameMenu", "OpenMenu");
            GameHost.Press("ShareGameMenu", "ShareGame_Wechat");
            // With no result set beforehand, the share counts as done and sets the day's share
            // flag.
            Assert.Equal(1, PlayerActiveValueInformation.IsShareGameToday_ActiveValue);
            Assert.False(Shown("ShareGameMenu", "redPoint"));
            GameHost.Press("ShareGameMenu", "CloseMenu");

            GameHost.Press("ActiveValueMenu", "OpenMenu");
            Assert.True(ClaimShown(1));
            Claim(1);

            // The share mission alone brings the day's total to 20, since the login mission is
            // left unclaimed here.
            Assert.Contains("ActiveValueMenu/todayActiveValue_UILabel: 20", GameHost.Screen());
            Assert.Contains("activeValueMissions1/progress_UILabel: COMPLETED", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void CancelledShareLeavesTheShareMission()
        {
            MainMenuStart.ByRegistering();
            GameHost.Press("ShareGameMenu", "OpenMenu");

            ShareSDK.NextResult = ResponseState.Cancel;
            GameHost.Press("ShareGameMenu", "ShareGame_Wechat");

            Assert.Equal(0, PlayerActiveValueInformation.IsShareGameToday_ActiveValue);
            Assert.True(Shown("ShareGameMenu", "redPoint"));
        }

        [Fact]
        public void FreeGiftIsReadyForANewPlayerAndCreditsCoins()
        {
            MainMenuStart.ByRegistering();
            // Two seconds lets the gift timer settle before its flag is read.
            GameHost.Wait(2f);
            Assert.True(((FreeGiftTimer)GameHost.Find("FreeGiftTimer")).canGetGift);

            GameHost.Press("GameGiftMenu", "OpenMenu");
            GameHost.Press("GameGiftMenu", "GetGift");

            int coins = PlayerInformation.Money;
            // The gift pays a random amount from 150 to 399 coins, and the label shows the same
            // number that was credited.
            Assert.InRange(coins, 150, 399);
            Assert.Contains("GameGiftMenu/getMoneyCount_UILabel: +" + coins, GameHost.Screen());
        }

        [Fact]
        public void FreeGiftIsRefusedUntilItsThreeHoursPass()
        {
            MainMenuStart.ByRegistering();
            GameHost.Wait(2f);
            GameHost.Press("GameGiftMenu", "OpenMenu");
            GameHost.Press("GameGiftMenu", "GetGift");
            int coins = PlayerInformation.Money;
            GameHost.Press("GameGiftMenu", "CloseMenu");

            GameHost.Press("GameGiftMenu", "OpenMenu");
            GameHost.Press("GameGiftMenu", "GetGift");
            // A second tap right after the first gift credits nothing.
            Assert.Equal(coins, PlayerInformation.Money);

            // Three hours of game time make the gift ready again without reopening the menu.
            GameHost.Wait(3f * 3600f);
            GameHost.Press("GameGiftMenu", "GetGift");
            Assert.InRange(PlayerInformation.Money - coins, 150, 399);

            // The main menu loaded again (as after a match) counts the three hours from this second gift.
            coins = PlayerInformation.Money;
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(3f);
            GameHost.Press("GameGiftMenu", "OpenMenu");
            GameHost.Press("GameGiftMenu", "GetGift");
            // The refusal shows that a reload of the scene does not restart the wait at zero.
            Assert.Equal(coins, PlayerInformation.Money);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void FreeGiftTakenAnHourAgoWaitsTwoMoreHours()
        {
            GameHost.Start();
            // The gift time is stored before login as a local DateTime.Now string, one hour back.
            PlayerInformation.SetFreeGiftTime(DateTime.Now.AddHours(-1).ToString());
            GameHost.LoadScene("Login");
            GameHost.Wait(1f);
            GameHost.Press("LoginSystem", "MobileRegisterOrLogin", "13800000000");
            GameHost.Wait(5f);

            var timer = (FreeGiftTimer)GameHost.Find("FreeGiftTimer");
            Assert.False(timer.canGetGift);
            // 3 h minus the hour already passed is 2 h, or 7200 s; the lower bound leaves room for
            // the seconds spent logging in.
            Assert.InRange(timer.leftSecond, 7200 - 30, 7200);
        }

        [Fact]
        public void GiftCodeCreditsCoinsDiamondsAndASkin()
        {
            MainMenuStart.ByRegistering();

            // The string lists four rewards separated by |, each a name and its values separated
            // by colons.
            GameHost.Press("GiftSystem", "GetGift", "SkinNum:2:1|Money:34|Diamond:50|XianYu:2");

            Assert.Equal(34, PlayerInformation.Money);
            Assert.Equal(50, PlayerInformation.Diamond);
            // The owned-characters string is split on /; the test checks its third entry's start
            // and its seventh entry's end.
            Assert.StartsWith("3|", PlayerInformation.GetOwnCharacters().Split('/')[2]);
            Assert.EndsWith("|2", PlayerInformation.GetOwnCharacters().Split('/')[6]);
        }
    }
}
