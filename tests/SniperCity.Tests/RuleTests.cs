/*
 * Checks rules that lie below the screens: the reward for a finished level, the end of the level
 * list, a reload from a short reserve, a kill counted once and the defaults saved on first run.
 * Some tests call game objects directly, such as ReceiveDamage and SetNextLevelId, instead of
 * going through commands.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Controllers;
using Play;
using UnityEngine;
using Xunit;

namespace SniperCity.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// The money column fits 200 per level, 100 per head kill, 50 per body kill and 100 more at
        /// health 60 or 100 but not at 59. That gives 200 + 200 + 100 = 500, 200 + 150 + 100 = 450
        /// and 200 + 50 = 250.
        /// </summary>
        [Theory]
        [InlineData(new[] { Kill.Head, Kill.Head }, 60f, LevelStatus.Excellent, 500)]
        [InlineData(new[] { Kill.Head, Kill.Body }, 100f, LevelStatus.Good, 450)]
        [InlineData(new[] { Kill.Body }, 59f, LevelStatus.Finished, 250)]
        public void RewardRatesAndPaysByKillsAndHealth(Kill[] kills, float health, LevelStatus status, int money)
        {
            DetailsLevelCompletion details = Reward.GetInstance().GetReward(kills.ToList(), health);

            Assert.Equal(status, details.Status);
            Assert.Equal(money, details.MoneyReward);
        }

        [Fact]
        public void LastLevelOpensCompleteAndUnlocksNothing()
        {
            // Every enemy of the last level, index 29, is killed directly with body damage.
            StartLevel(29);
            foreach (HealthElement enemy in Object.FindObjectsOfType<HealthElement>())
            {
                enemy.ReceiveDamage(100, Kill.Body);
            }
            Play("wait 30");

            // The last level opens the Complete panel instead of Win.
            Assert.Contains("panel: Complete", Commands.Shown());
            // $200 for the level, $50 for each of the three body kills, $100 for full health.
            Assert.Equal("$450", TextOf("CompletePanel/Reward"));
            Assert.True(Find<CompletePanel>().Stars.Good.activeSelf);
            // Only level 29 has access in the saved config, so winning it unlocks no other level,
            // and its rating is saved as Good.
            Config.GetInstance().Load();
            Assert.Equal(new[] { 29 }, Enumerable.Range(0, 30).Where(i => Config.GetInstance().Levels[i].Access));
            Assert.Equal(LevelStatus.Good, Config.GetInstance().Levels[29].Status);

            Play("tap CompletePanel/More");
            Assert.Contains("open url: https://play.google.com/store/apps/developer?id=", Log);
        }

        [Fact]
        public void NextLevelStopsAtTheLastAndNoGameLoadsPastIt()
        {
            MainController main = MainController.GetInstance();
            main.Level = 28;
            // The level after index 28 is 29, and asking again stays at 29.
            main.SetNextLevelId();
            Assert.Equal(29, main.Level);
            main.SetNextLevelId();
            Assert.Equal(29, main.Level);

            // Index 30 lies past the last level, so LoadGame builds no game and the menu stays.
            main.Level = 30;
            main.LoadGame();
            Engine.Frame();
            Assert.Null(Find<GameManager>());
            Assert.NotNull(Find<MainPanel>());
        }

        [Fact]
        public void AReloadWithLessThanACageLeftLoadsWhatIsLeftThenAmmoRunsOut()
        {
            StartLevel(1);
            // The reserve is cut to 3, so after five shots empty the loaded 5, the sixth tap
            // reloads only the 3 that are left.
            Find<WeaponsManager>().Weapon.Ammo = 3;
            for (int i = 0; i < 6; i++)
            {
                Play("tap Fire\nwait 80");
            }
            Assert.Equal("3/0", TextOf("Ammo"));

            // Three more shots leave 0/0. With the first five that makes 8 shots logged, since the
            // reload tap fires none.
            for (int i = 0; i < 3; i++)
            {
                Play("tap Fire\nwait 80");
            }
            Assert.Equal("0/0", TextOf("Ammo"));
            Assert.Equal(8, Regex.Matches(Log, "sound: M24 shot").Count);

            // A tap with no ammo at all opens the OutOfAmmo panel, and Replay restores 5/20.
            Play("tap Fire\nwait 25");
            Assert.Contains("panel: OutOfAmmo", Commands.Shown());

            Play("tap OutOfAmmoPanel/Replay");
            Assert.Equal("5/20", TextOf("Ammo"));
        }

        [Fact]
        public void ADeadEnemyHitAgainIsNotCountedTwice()
        {
            StartLevel(1);
            HealthElement[] enemies = Object.FindObjectsOfType<HealthElement>();

            // A head hit on the enemy already killed by the body shot adds no second kill, and the
            // one enemy still alive keeps the game panel up.
            enemies[0].ReceiveDamage(100, Kill.Body);
            enemies[0].ReceiveDamage(100, Kill.Head);
            Play("wait 30");
            Assert.Equal(new[] { Kill.Body }, ControllerGame.GetInstance().Kills);
            Assert.Equal(new[] { "panel: Game" }, Commands.Shown());

            // Killing the second enemy wins the level.
            enemies[1].ReceiveDamage(100, Kill.Head);
            Play("wait 30");
            Assert.Contains("panel: Win", Commands.Shown());
        }

        [Fact]
        public void FirstRunSavesTheDefaults()
        {
            Config c = Config.GetInstance();

            // After the base class cleared all player prefs, the first start has saved the config
            // exactly as JsonUtility serializes it.
            Assert.Equal(JsonUtility.ToJson(c), PlayerPrefs.GetString("Config"));
            Assert.Equal(0.7f, c.Settings.Sensitivity);
            Assert.Equal(Hand.Left, c.Settings.Hand);
            Assert.Equal(0, c.Money.Amount);
            Assert.Equal(new[] { 0, 1000, 3000, 6000, 10000 }, c.Inventory.Items.Select(i => i.Price));
            Assert.Equal(new[] { true, false, false, false, false }, c.Inventory.Items.Select(i => i.Access));
            Assert.Equal("rifle1", c.Inventory.Current.Id);
            Assert.Equal(30, c.Levels.Length);
            Assert.DoesNotContain(c.Levels, l => l.Access || l.Status != LevelStatus.FirstEnter);
        }
    }
}
