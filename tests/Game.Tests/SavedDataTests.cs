/*
 * Drives the shop, saved-data and personal-data menu code end to end through GameHost, then reads
 * the results back from the static PlayerInformation and GameTime. Each test first starts the main
 * menu so the clock is synced, then sets values, presses object methods by name, and checks money,
 * ownership strings and time-based expiry. An owned-item string is split on '/' to pick the slot
 * whose index is the item's num, then on '|' to take that slot's first field.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class SavedDataTests
    {
        /// <summary>The main menu after a fresh start: its Start syncs the clock with the server.</summary>
        private static void StartMainMenu()
        {
            GameHost.Start();
            GameHost.LoadScene("MainMenu");
            GameHost.Wait(1f);
            Assert.True(GameTime.Instance.isSyncNetworkTime);
        }

        /// <summary>A shop page and one item on offer in it, as the menu's item list holds them.</summary>
        private static T OfferInShop<T>(Type menuType) where T : Component
        {
            GameHost.CreateObject(menuType.Name, menuType);
            return GameHost.CreateObject("Item", typeof(T)).GetComponent<T>();
        }

        [Fact]
        public void RentalsFromTheShopsAreOwnedUntilTheirTermEnds()
        {
            StartMainMenu();
            PlayerInformation.Money = 1000;
            ShopCharacterInfo character = OfferInShop<ShopCharacterInfo>(typeof(CharactersShopMenu));
            character.num = 2;
            character.money_7Days = 100;
            character.character_Prefab.AddComponent<TweenRotation>();
            ShopParachuteInfo parachute = OfferInShop<ShopParachuteInfo>(typeof(ParachutesShopMenu));
            parachute.num = 1;
            parachute.money_30Days = 200;
            // The expiry checks below are measured from this instant. A 7-day rental is still
            // owned 2 s before rentedAt + 7 days and lost 1 s after.
            DateTime rentedAt = GameTime.Instance.NowTime();

            GameHost.Press("ShopCharacterInfo", "UpdateUI");
            GameHost.Press("CharactersShopMenu", "MoneyBuy7Day");
            GameHost.Press("CharactersShopMenu", "Use");
            GameHost.Press("ShopParachuteInfo", "UpdateUI");
            GameHost.Press("ParachutesShopMenu", "MoneyBuy30Day");
            GameHost.Press("ParachutesShopMenu", "Use");

            // The player starts with 1000, pays 100 for the 7-day character and 200 for the 30-day
            // parachute, which leaves 700.
            Assert.Equal(700, PlayerInformation.Money);
            // After the rentals, character slot 2's first field reads "1" and parachute slot 1's
            // reads "2". Each purchase has also been put into use.
            Assert.Equal("1", PlayerInformation.GetOwnCharacters().Split('/')[2].Split('|')[0]);
            Assert.Equal("2", PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0]);
            Assert.Equal(2, PlayerInformation.UsingCharacter);
            Assert.Equal(1, PlayerInformation.UsingParachute);

            // Two seconds before each term ends, nothing expires.
            PlayerInformation.CalculateCharactersIsPastDue(rentedAt.AddDays(7).AddSeconds(-2));
            PlayerInformation.CalculateParachutesIsPastDue(rentedAt.AddDays(30).AddSeconds(-2));
            Assert.Equal("1", PlayerInformation.GetOwnCharacters().Split('/')[2].Split('|')[0]);
            Assert.Equal("2", PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0]);

            // At 7 days plus 1 s, only the character rental lapses: its field drops to "0" and the
            // in-use character falls back to 0. The 30-day parachute is checked at the same
            // instant and stays in use.
            PlayerInformation.CalculateCharactersIsPastDue(rentedAt.AddDays(7).AddSeconds(1));
            PlayerInformation.CalculateParachutesIsPastDue(rentedAt.AddDays(7).AddSeconds(1));
            Assert.Equal("0", PlayerInformation.GetOwnCharacters().Split('/')[2].Split('|')[0]);
            Assert.Equal(0, PlayerInformation.UsingCharacter);
            Assert.Equal(1, PlayerInformation.UsingParachute);

            // Past 30 days the parachute lapses too and UsingParachute resets to 0. Character slot
            // 0 reads "3", the same first field a forever purchase gives in the restart test.
            PlayerInformation.CalculateParachutesIsPastDue(rentedAt.AddDays(30).AddSeconds(1));
            Assert.Equal("0", PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[0]);
            Assert.Equal(0, PlayerInformation.UsingParachute);
            Assert.Equal("3", PlayerInformation.GetOwnCharacters().Split('/')[0].Split('|')[0]);
        }

        [Fact]
        public void OwnedItemsAndPersonalDataSurviveARestart()
        {
            StartMainMenu();
            PlayerInformation.Money = 1000;
            ShopCharacterInfo character = OfferInShop<ShopCharacterInfo>(typeof(CharactersShopMenu));
            character.num = 4;
            character.money_Forever = 500;
            character.character_Prefab.AddComponent<TweenRotation>();
            // The forever purchase costs 500, which leaves 500 of the 1000, and slot 4 of the
            // characters string should then read "3".
            GameHost.Press("ShopCharacterInfo", "UpdateUI");
            GameHost.Press("CharactersShopMenu", "MoneyBuyForever");
            PlayerInformation.SetOwnPets(1, "3", string.Empty, "5", "20");
            PlayerInformation.TotalKills = 12;
            PlayerInformation.MostKills = 7;
            string characters = PlayerInformation.GetOwnCharacters();
            string parachutes = PlayerInformation.GetOwnParachutes();
            string pets = PlayerInformation.GetOwnPets();
            string personalData = PlayerInformation.GetPersonalData();

            // After Engine.Reset, every value compared below must match the snapshot taken before
            // it, including the pets set with an empty third argument.
            Engine.Reset();

            Assert.Equal("3", PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[0]);
            Assert.Equal(characters, PlayerInformation.GetOwnCharacters());
            Assert.Equal(parachutes, PlayerInformation.GetOwnParachutes());
            Assert.Equal(pets, PlayerInformation.GetOwnPets());
            Assert.Equal(personalData, PlayerInformation.GetPersonalData());
            Assert.Equal(500, PlayerInformation.Money);
        }

        [Fact]
        public void PersonalDataMenuShowsTheLevelOfTheScore()
        {
            StartMainMenu();
            GameHost.CreateObject("GamePersonalDataMenu", typeof(GamePersonalDataMenu));

            // A score of 299 sits one below the boundary: the rank reads Silver and the label
            // shows the score over the 300 needed next. At 300 the rank turns Gold and the target
            // moves to 600.
            PlayerInformation.TotalScore = 299;
            GameHost.Press("GamePersonalDataMenu", "OpenMenu");
            Assert.Contains("GamePersonalDataMenu/ranking_UILabel: Silver", GameHost.Screen());
            Assert.Contains("GamePersonalDataMenu/score_UILabel: (299/300)", GameHost.Screen());

            PlayerInformation.TotalScore = 300;
            GameHost.Press("GamePersonalDataMenu", "OpenMenu");
            Assert.Contains("GamePersonalDataMenu/ranking_UILabel: Gold", GameHost.Screen());
            Assert.Contains("GamePersonalDataMenu/score_UILabel: (300/600)", GameHost.Screen());

            PlayerInformation.TotalScore = 2100;
            GameHost.Press("GamePersonalDataMenu", "OpenMenu");
            // At 2100 the label shows the score over itself.
            Assert.Contains("GamePersonalDataMenu/score_UILabel: (2100/2100)", GameHost.Screen());
        }

        [Fact]
        public void ANewDayCountsOneLoginDayAndClearsTodaysValues()
        {
            StartMainMenu();
            DateTime today = GameTime.Instance.NowTime();
            // Starting the main menu counts as the first login.
            Assert.Equal(1, PlayerInformation.TotalLoginDays);
            PlayerInformation.TodayBestChiJiScore = 30;
            PlayerInformation.IsGotTodayTop10 = true;

            // 23:59 on the same date is not a new day, so the count and today's values stay.
            PlayerInformation.SetTodayDateTime(today.Date.AddHours(23).AddMinutes(59));
            Assert.Equal(1, PlayerInformation.TotalLoginDays);
            Assert.Equal(30, PlayerInformation.TodayBestChiJiScore);
            Assert.True(PlayerInformation.IsGotTodayTop10);

            // Midnight of the next date adds one login day, resets today's best score to 0 and
            // clears the top-10 flag.
            PlayerInformation.SetTodayDateTime(today.Date.AddDays(1));
            Assert.Equal(2, PlayerInformation.TotalLoginDays);
            Assert.Equal(0, PlayerInformation.TodayBestChiJiScore);
            Assert.False(PlayerInformation.IsGotTodayTop10);
        }
    }
}
