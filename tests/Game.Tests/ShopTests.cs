/*
 * Drives the shop menus through GameHost button presses, as a player would, and checks both the
 * saved PlayerInformation values and the label lines that GameHost.Screen returns as
 * "object/child: text". Each test first puts a freshly registered player in the main menu with
 * chosen balances, then opens a menu, presses its UpdateUI or purchase handlers and asserts the
 * prices, balances and ownership records that result. Ownership is read through Record, which
 * picks one slash-separated entry so a test can check the state prefix before its first pipe.
 * Rental tests write back-dated ownership entries and let game time run to see them taken back.
 * Diamond purchases go through the billing Store, where only a purchase marked as paid credits
 * anything.
 */
using System;
using System.Collections.Generic;
using Billing;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class ShopTests
    {
        /// <summary>A new player registered into the main menu, with these saved balances.</summary>
        private static void StartAtMainMenu(int money, int diamond)
        {
            // Registration runs first because it creates the saved player; the balances are
            // written after it, so they replace whatever registration left in them.
            MainMenuStart.ByRegistering();
            PlayerInformation.Money = money;
            PlayerInformation.Diamond = diamond;
        }

        /// <summary>
        /// Splits an ownership string on '/' and returns entry num, counted from zero; for "a/b/c"
        /// and num 1 it returns "b", and a num past the last entry throws IndexOutOfRangeException.
        /// </summary>
        private static string Record(string owned, int num)
        {
            return owned.Split('/')[num];
        }

        [Fact]
        public void CharacterBoughtForeverWithMoneyIsOwnedAndUsed()
        {
            // 7000 covers the forever price of 6888 asserted below and leaves 112, the balance
            // checked after the purchase.
            StartAtMainMenu(7000, 0);

            GameHost.Press("GameShopMenu", "OpenMenu");
            // UpdateUI fills the price labels, so the next assertion reads the price the purchase
            // will take.
            GameHost.Press("ShopCharacterInfo", "UpdateUI");
            Assert.Contains("moneyBuy_ForeverGO/money_Forever_UILabel: 6888", GameHost.Screen());
            GameHost.Press("CharactersShopMenu", "MoneyBuyForever");
            // The purchase replaces the price with a Use button, which confirms it went through
            // before Use is pressed.
            Assert.Contains("CharactersShopMenu/useGO: Use", GameHost.Screen());
            GameHost.Press("CharactersShopMenu", "Use");
            // One frame lets the menu redraw after Use, so the screen checks below see the new
            // state.
            GameHost.RunFrames(1);

            // Once the character is owned forever, its price label is no longer on screen.
            Assert.DoesNotContain("moneyBuy_ForeverGO/money_Forever_UILabel: 6888", GameHost.Screen());

            // 7000 − 6888 = 112.
            Assert.Equal(112, PlayerInformation.Money);
            // Entry 1 of the character record is the one the forever purchase changed; its prefix
            // becomes 3.
            Assert.StartsWith("3|", Record(PlayerInformation.GetOwnCharacters(), 1));
            Assert.Equal(1, PlayerInformation.UsingCharacter);
            List<string> screen = GameHost.Screen();
            Assert.Contains("CharactersShopMenu/myMoney_UILabel: 112", screen);
            Assert.Contains("CharactersShopMenu/usingGO: Using", screen);
            Assert.DoesNotContain("CharactersShopMenu/useGO: Use", screen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void TooLittleMoneyOrDiamondsBuysNothingAndDiamondsOpenTheDiamondShop()
        {
            // Each balance falls short: 6887 is one below the money price of 6888 from the first
            // test, and 299 diamonds are expected to be refused as well.
            StartAtMainMenu(6887, 299);
            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("ShopCharacterInfo", "UpdateUI");

            GameHost.Press("CharactersShopMenu", "MoneyBuyForever");
            Assert.Equal(6887, PlayerInformation.Money);
            // A refused money purchase keeps the character menu open.
            Assert.True(GameHost.Find("CharactersShopMenu") != null);

            // A refused diamond purchase, unlike the money one, closes the shop and opens the
            // diamond shop in its place, as the next assertions check.
            GameHost.Press("CharactersShopMenu", "DiamondBuyForever");
            Assert.Equal(299, PlayerInformation.Diamond);
            // Entry 1 keeps prefix 0, so neither refused purchase recorded ownership.
            Assert.StartsWith("0|", Record(PlayerInformation.GetOwnCharacters(), 1));
            Assert.True(GameHost.Find("GameDiamondShopMenu") != null);
            Assert.True(GameHost.Find("GameShopMenu") == null);
            Assert.Contains("GameDiamondShopMenu/myDiamond_UILabel: 299", GameHost.Screen());
        }

        [Fact]
        public void ParachuteRentedForSevenDaysShowsItsTimeLeft()
        {
            StartAtMainMenu(5000, 0);

            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("GameShopMenu", "OpenParachutesShopMenu");
            GameHost.Press("ShopParachuteInfo", "UpdateUI");
            // The parachute offers two money rentals: 1000 for seven days and 3000 for thirty.
            Assert.Contains("moneyBuy_7DayGO/money_7Day_UILabel: 1000", GameHost.Screen());
            Assert.Contains("moneyBuy_30DayGO/money_30Day_UILabel: 3000", GameHost.Screen());
            GameHost.Press("ParachutesShopMenu", "MoneyBuy7Day");
            GameHost.Press("ParachutesShopMenu", "Use");

            // Only the seven-day price is taken: 5000 − 1000 = 4000.
            Assert.Equal(4000, PlayerInformation.Money);
            // A seven-day rental gives the entry prefix 1, not the 3 that a forever purchase
            // gives.
            Assert.StartsWith("1|", Record(PlayerInformation.GetOwnParachutes(), 1));
            Assert.Equal(1, PlayerInformation.UsingParachute);
            Assert.Contains("ParachutesShopMenu/getCondition_UILabel: Left 7 days can be used", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void RentalPastItsSevenDaysIsTakenBackWhenTheShopOpens()
        {
            StartAtMainMenu(0, 0);
            // Formats a start time taken from the game's own clock as "yyyy-M-d HH:mm:ss"; going
            // back eight days puts it one day past the seven-day term.
            string eightDaysAgo = GameTime.Instance.NowTime().AddDays(-8).ToString("yyyy-M-d HH:mm:ss");
            // Writes parachute 1 as a rental started at that time; the next line makes it the one
            // in use, so the test can check that expiry also clears that choice.
            PlayerInformation.SetOwnParachutes(1, "1", eightDaysAgo, "0");
            PlayerInformation.UsingParachute = 1;

            GameHost.Press("GameShopMenu", "OpenMenu");
            // Only the menus are opened before the checks, so opening them is what takes the
            // rental back.
            GameHost.Press("GameShopMenu", "OpenParachutesShopMenu");

            Assert.StartsWith("0|", Record(PlayerInformation.GetOwnParachutes(), 1));
            Assert.Equal(0, PlayerInformation.UsingParachute);
            // With the rental gone, the seven-day price is offered again.
            Assert.Contains("moneyBuy_7DayGO/money_7Day_UILabel: 1000", GameHost.Screen());
        }

        [Fact]
        public void SevenDayRentalExpiresAsTheRunsTimePassesIt()
        {
            StartAtMainMenu(0, 0);
            // A start seven days minus one hour ago leaves 3600 seconds before the term ends.
            string started = GameTime.Instance.NowTime().AddDays(-7).AddHours(1).ToString("yyyy-M-d HH:mm:ss");
            PlayerInformation.SetOwnParachutes(1, "1", started, "0");
            PlayerInformation.UsingParachute = 1;

            // Waiting 3700 seconds runs 100 seconds past the end of the term.
            GameHost.Wait(3700f);
            // Opening the temp shop fetches the server's time, which takes back what is past due.
            GameHost.Press("GameShopMenu_Temp", "OpenMenu");
            // One more second gives the fetch started by opening the menu time to finish before
            // the checks.
            GameHost.Wait(1f);

            Assert.StartsWith("0|", Record(PlayerInformation.GetOwnParachutes(), 1));
            Assert.Equal(0, PlayerInformation.UsingParachute);
        }

        [Fact]
        public void PetBoughtWithDiamondsIsOwnedAndUsed()
        {
            // 700 diamonds cover the forever price of 600 and leave 100.
            StartAtMainMenu(0, 700);

            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("GameShopMenu", "OpenPetsShopMenu");
            GameHost.Press("ShopPetInfo", "UpdateUI");
            Assert.Contains("diamondBuy_ForeverGO/diamond_Forever_UILabel: 600", GameHost.Screen());
            GameHost.Press("PetsShopMenu", "DiamondBuyForever");
            GameHost.Press("PetsShopMenu", "Use");

            Assert.Equal(100, PlayerInformation.Diamond);
            // Pets are read from entry 0, not 1, and the pet in use afterwards is number 0.
            Assert.StartsWith("3|", Record(PlayerInformation.GetOwnPets(), 0));
            Assert.Equal(0, PlayerInformation.UsingPet);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void DiscountShopShowsThePackAndWhatOwnedItemsReturn()
        {
            StartAtMainMenu(0, 0);
            // Marks character 12 as owned with state 3, so the discount pack has an owned item
            // whose return value it can show.
            PlayerInformation.SetOwnCharacters(12, "3", string.Empty, "0");

            GameHost.Press("GameShopMenu_Discount", "OpenMenu");
            // One frame lets the menu fill its labels before the screen is read.
            GameHost.RunFrames(1);

            // The label carries NGUI markup: the old price 1280 struck through in white, then 980
            // in green; the backslash-n in the expected text is a literal backslash and n, as the
            // label holds it.
            Assert.Contains("GameShopMenu_Discount/cash_UILabel: [ffffff][s]1280[/s]\\n[00FF21FF]980", GameHost.Screen());
            // With only character 12 owned, the pack returns 0 coins and 200 diamonds.
            Assert.Contains("GameShopMenu_Discount/returnMondyAndDiamond_UILabel: Return coins of owned items：0\\nReturn diamonds of owned items：200", GameHost.Screen());
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void TempShopBuysTheShownCharacterForMoney()
        {
            StartAtMainMenu(7000, 0);

            GameHost.Press("GameShopMenu_Temp", "OpenMenu");
            GameHost.RunFrames(1);
            // The temp shop shows Character2 at a price of 6888 money.
            Assert.Contains("GameShopMenu_Temp/name_UILabel: Character2", GameHost.Screen());
            Assert.Contains("buyGO/money_UILabel: 6888", GameHost.Screen());
            GameHost.Press("GameShopMenu_Temp", "Buy");

            // 7000 − 6888 = 112, the same result as a forever purchase in the character shop.
            Assert.Equal(112, PlayerInformation.Money);
            // The temp purchase writes a seven-day rental, prefix 1, on entry 2, while entry 0
            // keeps prefix 3, so only the shown character changes.
            Assert.StartsWith("1|", Record(PlayerInformation.GetOwnCharacters(), 2));
            Assert.StartsWith("3|", Record(PlayerInformation.GetOwnCharacters(), 0));
            List<string> screen = GameHost.Screen();
            Assert.Contains("GameShopMenu_Temp/leftUseOfDays: Left 7 days can be used", screen);
            Assert.Contains("GameShopMenu_Temp/myMoney_UILabel: 112", screen);
            Assert.DoesNotContain("buyGO/money_UILabel: 6888", screen);
            Assert.Contains("GameShopMenu_Temp/useGO: Use", screen);
            // The extra argument "2" names the character to use, matching the entry the purchase
            // wrote.
            GameHost.Press("GameShopMenu_Temp", "Use", "2");
            screen = GameHost.Screen();
            Assert.Contains("GameShopMenu_Temp/usingGO: Using", screen);
            Assert.DoesNotContain("GameShopMenu_Temp/useGO: Use", screen);
            Assert.Null(Engine.LastException);
        }

        [Fact]
        public void UnpaidDiamondPurchaseCreditsNothing()
        {
            StartAtMainMenu(0, 0);
            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("GameShopMenu", "OpenDiamondShopMenu");

            // No purchase was marked as paid, so this press must credit no diamonds, no payment
            // and no VIP level.
            GameHost.Press("GameDiamondShopMenu", "Buy60Diamonds");

            Assert.Equal(0, PlayerInformation.Diamond);
            Assert.Equal(0, PlayerInformation.TotalPaymentAmount);
            Assert.Equal(0, PlayerInformation.VipLv);
            Assert.Contains("GameDiamondShopMenu/myDiamond_UILabel: 0", GameHost.Screen());
        }

        [Fact]
        public void PaidDiamondPurchaseCreditsDiamondsAndVipOnce()
        {
            StartAtMainMenu(0, 0);
            GameHost.Press("GameShopMenu", "OpenMenu");
            GameHost.Press("GameShopMenu", "OpenDiamondShopMenu");
            // The 680-diamond pack's label is cash_68 and shows $9.99; 68 is also the amount later
            // added to the payment total.
            Assert.Contains("GameDiamondShopMenu/cash_68_UILabel: $9.99", GameHost.Screen());

            // Marks only the next purchase as paid, so of the two presses below, only the first
            // can be credited.
            Store.MakeNextPurchasePaid();
            GameHost.Press("GameDiamondShopMenu", "Buy680Diamonds");
            // The second press checks that a paid purchase is not credited twice.
            GameHost.Press("GameDiamondShopMenu", "Buy680Diamonds");

            // A single credit: 680 diamonds, 68 added to the payment total, and VIP level 2.
            Assert.Equal(680, PlayerInformation.Diamond);
            Assert.Equal(68, PlayerInformation.TotalPaymentAmount);
            Assert.Equal(2, PlayerInformation.VipLv);
            Assert.Contains("GameDiamondShopMenu/myDiamond_UILabel: 680", GameHost.Screen());
            // The success message is matched by its ending, because the object that shows it is
            // not fixed here.
            Assert.Contains(GameHost.Screen(), l => l.EndsWith(": Purchase Succeed", StringComparison.Ordinal));
        }
    }
}
