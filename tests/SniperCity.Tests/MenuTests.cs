/*
 * Checks the menu scene: the main panel, its dialogs and each panel it leads to, driven by taps,
 * slides and picks. Tests that need saved data change the config, save it and call Restart, so the
 * menu reads it back from disk. They then check the values on screen and in the "Config" player
 * pref.
 */
using System.Linq;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Controllers;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UiItem = Assets.Scripts.SniperCity.Behaviour.UI.Item;
using UiLevel = Assets.Scripts.SniperCity.Behaviour.UI.Level;

namespace SniperCity.Tests
{
    /// <summary>
    /// The menu scene.
    /// </summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void MainShowsTheSavedMoneyAndInfoTellsTheRules()
        {
            // The money is saved before Restart so the main panel shows the stored amount.
            Config.GetInstance().Money.Amount = 750;
            Config.GetInstance().Save();
            Restart();

            Assert.Equal(new[] { "panel: Menu", "panel: Main" }, Commands.Shown());
            Assert.Equal("$750", TextOf("MainPanel/Money"));

            // Info opens a dialog whose text begins with the money rule and whose only button is
            // OK, and OK returns to the two panels.
            Play("tap Info");
            string dialog = Commands.Shown().Last();
            Assert.StartsWith("dialog: INFO | MONEY / Earn 200$ for completing each level", dialog);
            Assert.EndsWith("[OK]", dialog);

            Play("tap OK");
            Assert.Equal(new[] { "panel: Menu", "panel: Main" }, Commands.Shown());
        }

        [Fact]
        public void PlayWithNothingUnlockedShowsAnAdAndStartsLevelOne()
        {
            // With no level unlocked, Play skips the level list, shows an interstitial ad and
            // loads level index 0.
            Play("tap Play");

            Assert.Contains("ad: interstitial shown", Log);
            Assert.NotNull(Find<GameManager>());
            Assert.Equal(0, MainController.GetInstance().Level);
        }

        [Fact]
        public void LevelListOffersOnlyTheUnlockedLevels()
        {
            // Three levels are unlocked, rated Excellent, Good and not yet finished.
            Config.GetInstance().Levels[0] = new Level { Access = true, Status = LevelStatus.Excellent };
            Config.GetInstance().Levels[1] = new Level { Access = true, Status = LevelStatus.Good };
            Config.GetInstance().Levels[2].Access = true;
            Config.GetInstance().Save();
            Restart();

            // Play now opens the level list. It has 30 entries labelled 1 to 30, shows the stars
            // for each saved status, and has the highest unlocked level, index 2, chosen.
            Play("tap Play");
            Assert.Contains("panel: Level", Commands.Shown());
            UiLevel[] levels = UnityEngine.Object.FindObjectsOfType<UiLevel>();
            Assert.Equal(Enumerable.Range(1, 30).Select(i => i.ToString()), levels.Select(l => l.Lable.text));
            Assert.True(levels[0].Excellent.activeSelf && levels[1].Good.activeSelf && levels[2].Unfinished.activeSelf);
            Assert.False(levels[0].Unfinished.activeSelf);
            Assert.Equal(2, MainController.GetInstance().Level);

            // Level 4 is locked, so tapping it keeps index 2.
            Play("tap 4");
            Assert.Equal(2, MainController.GetInstance().Level);

            Play("tap Back");
            Assert.Contains("panel: Main", Commands.Shown());

            // Choosing level 2 and playing loads index 1, which has two enemies.
            Play("tap Play\ntap 2\ntap LevelPanel/Play");
            Assert.Equal(1, MainController.GetInstance().Level);
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<HealthElement>().Length);
        }

        [Fact]
        public void SettingsShowTheSavedValuesAndApplySavesNewOnes()
        {
            // A sensitivity of 1.1 and the right hand are saved, so the settings panel must read
            // them back.
            Config.GetInstance().Settings = new Settings { Sensitivity = 1.1f, Hand = Hand.Right };
            Config.GetInstance().Save();
            Restart();

            Play("tap Settings");
            Slider slider = Commands.Find<Slider>("Sensitivity", 1);
            // The slider shows 1.1 within a range of 0.2 to 1.2, and the dropdown shows 1 for the
            // right hand.
            Assert.Equal(new[] { 1.1f, 0.2f, 1.2f }, new[] { slider.value, slider.minValue, slider.maxValue });
            Assert.Equal(1, Commands.Find<Dropdown>("Hand", 1).value);

            // Apply saves the new values, with the left hand stored as 0, and returns to the main
            // panel.
            Play("slide Sensitivity 0.5\npick Hand 0\ntap Apply");
            Assert.Equal(new[] { "panel: Menu", "panel: Main" }, Commands.Shown());
            Assert.Contains("\"Settings\":{\"Sensitivity\":0.5,\"Hand\":0}", PlayerPrefs.GetString("Config"));
        }

        [Fact]
        public void StoreBuysWithEnoughMoneyThenEquips()
        {
            // The store lists the five rifles in order and shows the starting rifle as owned.
            Play("tap Store");
            Assert.Equal(new[] { "M24 SWS MK", "AWM 338 L115A3", "Remington MSR", "Barrett M90", "CheyTac M-200" },
                UnityEngine.Object.FindObjectsOfType<UiItem>().Select(i => i.Label.text));
            Assert.Equal("ALREADY OWNED", TextOf("StorePanel/Price"));

            // Selecting the second rifle previews it at its $1000 price.
            Play("tap AWM 338 L115A3");
            Assert.Equal("rifle2", Commands.Find<Image>("StorePanel/Preview", 1).sprite.name);
            Assert.Equal("$1000", TextOf("StorePanel/Price"));

            // With no money, Equip neither buys the rifle nor spends anything.
            Play("tap Equip");
            Assert.False(Config.GetInstance().Inventory.Items[1].Access);
            Assert.Equal(0, Config.GetInstance().Money.Amount);

            // With 1500, Equip pays 1000, saves the remaining 500, makes rifle2 the current weapon
            // and shows it as owned.
            Config.GetInstance().Money.Amount = 1500;
            Play("tap Equip");
            Assert.Contains("\"Money\":{\"Amount\":500}", PlayerPrefs.GetString("Config"));
            Assert.Equal("rifle2", Config.GetInstance().Inventory.Current.Id);
            Assert.Equal("rifle2", Commands.Find<Image>("StorePanel/Icon", 1).sprite.name);
            Assert.Equal("$500", TextOf("StorePanel/Money"));
            Assert.Equal("ALREADY OWNED", TextOf("StorePanel/Price"));
            Assert.Contains("\"Current\":{\"Name\":\"AWM 338 L115A3\",\"Id\":\"rifle2\",\"Price\":1000,\"Access\":true}", PlayerPrefs.GetString("Config"));
        }

        [Fact]
        public void MoreOpensTheDeveloperPageAndExitAsksFirst()
        {
            // More logs the developer store page being opened.
            Play("tap More");
            Assert.Contains("open url: https://play.google.com/store/apps/developer?id=", Log);

            // Exit asks first, and No goes back to the main panel.
            Play("tap Exit");
            Assert.Contains("panel: PreClose", Commands.Shown());

            Play("tap PreClosePanel/No");
            Assert.Contains("panel: Main", Commands.Shown());

            // Rate opens the game's store page without quitting, and only Yes requests the quit.
            Play("tap Exit\ntap Rate");
            Assert.Contains("open url: https://play.google.com/store/apps/details?id=", Log);
            Assert.False(Engine.QuitRequested);

            Play("tap PreClosePanel/Yes");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SavedProgressIsFoundOnTheNextStart()
        {
            // Progress of each kind is saved and then cleared in memory, so only a read from disk
            // can bring the values back after Restart.
            Config c = Config.GetInstance();
            c.Money.Amount = 1234;
            c.Levels[0] = new Level { Access = true, Status = LevelStatus.Good };
            c.Inventory.Items[2].Access = true;
            c.Inventory.Current = c.Inventory.Items[2];
            c.Settings.Sensitivity = 0.4f;
            c.Save();
            c.Money.Amount = 0;
            c.Levels = new Level[30];

            Restart();
            Assert.Equal("$1234", TextOf("MainPanel/Money"));
            Assert.Equal(LevelStatus.Good, Config.GetInstance().Levels[0].Status);
            // The settings slider and the store icon must show the saved sensitivity and rifle3,
            // the item saved from index 2.
            Play("tap Settings");
            Assert.Equal(0.4f, Commands.Find<Slider>("Sensitivity", 1).value);
            Play("tap Store");
            Assert.Equal("rifle3", Commands.Find<Image>("StorePanel/Icon", 1).sprite.name);
        }
    }
}
