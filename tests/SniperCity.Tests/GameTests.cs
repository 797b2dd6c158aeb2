/*
 * Plays levels of the game scene through text commands, as a player would. Each test checks the
 * result on objects found in the scene, on the panels listed by Commands.Shown and on the console
 * lines the base class keeps in Log. Some tests tap through the menu and the briefing, and most
 * jump in with StartLevel. Waits are counted in frames, so the gaps between actions are part of
 * each test, such as 80 frames between shots.
 */
using System.Linq;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;
using Assets.Scripts.SniperCity.Controllers;
using Play;
using RAIN.Entities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SniperCity.Tests
{
    /// <summary>
    /// The game scene.
    /// </summary>
    public class GameTests : GameTest
    {
        [Fact]
        public void LevelOneStartsPausedUnderTheBriefing()
        {
            // With nothing unlocked, Play goes straight to level one. It has a single enemy 20
            // units along z from the player, and the starting rifle shows 5 rounds loaded and 20
            // in reserve.
            Play("tap Play");

            Assert.Equal(new Vector3(0f, 3f, 0f), Find<PlayerManager>().transform.position);
            Assert.Equal(new Vector3(0f, 0f, 20f), Assert.Single(UnityEngine.Object.FindObjectsOfType<HealthElement>()).transform.position);
            Assert.Equal("rifle1", Commands.Find<Image>("GamePanel/Icon", 1).sprite.name);
            Assert.Equal("5/20", TextOf("Ammo"));
            Assert.EndsWith("[Yes, Sir!]", Commands.Shown().Last());
            Assert.Equal(0f, Time.timeScale);

            // Ten frames pass first to show that the briefing keeps time stopped until it is
            // answered.
            Play("wait 10\ntap Yes, Sir!");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(new[] { "panel: Game" }, Commands.Shown());
        }

        [Fact]
        public void DragTurnsTheViewWithPitchHeldAndRightHandMirrorsTheControls()
        {
            Config.GetInstance().Settings.Hand = Hand.Right;
            StartLevel(1);

            // At the default sensitivity of 0.7, a drag of 100 turns the view 100 × 0.7 = 70
            // degrees of yaw.
            Play("drag 100 0");
            Assert.Contains("yaw 70.0, pitch 0.0", Commands.Screen());

            // A vertical drag of 200 would give 140 degrees, so the 60 read back is where pitch is
            // held, and the yaw stays at 70.
            Play("drag 0 200");
            Assert.Contains("yaw 70.0, pitch 60.0", Commands.Screen());

            // With the right hand, the joystick sits 250 in from the bottom right corner at anchor
            // (1, 0), and Fire moves to the bottom left at anchor (0, 0).
            RectTransform joystick = Find<Joystick>().GetComponent<RectTransform>();
            Assert.Equal(new Vector2(-250f, 250f), joystick.anchoredPosition);
            Assert.Equal(Vector2.right, joystick.anchorMin);
            Assert.Equal(Vector2.zero, Commands.Find<RectTransform>("GamePanel/Fire", 1).anchorMin);
        }

        [Fact]
        public void RadarShowsTheLivingEnemiesAroundThePlayer()
        {
            StartLevel(3);
            // At the start the first blip lies straight up the radar, 23 units from its centre.
            RectTransform blip = Find<Radar>().transform.GetChild(0).GetComponent<RectTransform>();
            Assert.Equal(new Vector2(0f, 23f), blip.anchoredPosition);

            // A quarter turn to the right at the default sensitivity, 0.7.
            Play("drag 128.5714 0");
            // After the turn the enemy lies on the player's left, so the blip moves to (-23, 0),
            // checked to one decimal.
            Assert.Equal(-23f, blip.anchoredPosition.x, 1);
            Assert.Equal(0f, blip.anchoredPosition.y, 1);

            // Two body shots 80 frames apart kill the enemy. Aiming is repeated because each shot
            // kicks the view, and a dead enemy's blip is hidden.
            AimAt("body");
            Play("tap Fire\nwait 80");
            AimAt("body");
            Play("tap Fire");
            Assert.False(blip.gameObject.activeSelf);
        }

        [Fact]
        public void AimShowsTheScopeAndZoomStepsTheFieldOfView()
        {
            // After 60 frames the scope is open: the crosshair gives way to the scope, the weapon
            // camera draws only the Hidden layer, and the main camera narrows to 40 degrees.
            Play("tap Play\ntap Yes, Sir!\ntap Aim\nwait 60");
            GamePanel hud = Find<GamePanel>();
            Weapon rifle = Find<WeaponsManager>().Weapon;
            Assert.False(hud.Crosshair.gameObject.activeSelf);
            Assert.True(hud.Scope.gameObject.activeSelf);
            Assert.Equal(1 << LayerMask.NameToLayer("Hidden"), rifle.WeaponCamera.cullingMask);
            Assert.Equal(40f, Camera.main.fieldOfView, 1);

            // Zoom stops 0, 1 and 2 give 40, 20 and 10 degrees, and each slide is given 60 frames
            // to settle.
            Play("slide Zoom 1\nwait 60\nslide Zoom 2\nwait 60");
            Assert.Equal(10f, Camera.main.fieldOfView, 1);

            Play("slide Zoom 1\nwait 60");
            Assert.Equal(20f, Camera.main.fieldOfView, 1);

            // A jump straight between stops 0 and 2 is given 90 frames instead of 60.
            Play("slide Zoom 0\nwait 60\nslide Zoom 2\nwait 90");
            Assert.Equal(10f, Camera.main.fieldOfView, 1);
            Play("slide Zoom 0\nwait 90");
            Assert.Equal(40f, Camera.main.fieldOfView, 1);

            // Leaving the scope restores the 60-degree view exactly, with no tolerance, and the
            // weapon camera draws the Weapon layer again.
            Play("tap Aim");
            Assert.Equal(60f, Camera.main.fieldOfView);
            Assert.True(hud.Crosshair.gameObject.activeSelf);
            Assert.Equal(1 << LayerMask.NameToLayer("Weapon"), rifle.WeaponCamera.cullingMask);
        }

        [Fact]
        public void FireSpendsARoundKicksAndCyclesThenReloadsTheEmptyCage()
        {
            StartLevel(1);

            // One shot takes a round from the loaded 5 and kicks the view upward.
            Play("tap Fire");
            Assert.Equal("4/20", TextOf("Ammo"));
            Assert.True(Camera.main.transform.forward.y > 0f);

            // A second tap right away, and another 40 frames later, fire nothing while the rifle
            // cycles.
            Play("tap Fire\nwait 40\ntap Fire");
            Assert.Equal("4/20", TextOf("Ammo"));

            // Four shots 80 frames apart empty the rest of the loaded rounds.
            for (int i = 0; i < 4; i++)
            {
                Play("wait 80\ntap Fire");
            }
            Assert.Equal("0/20", TextOf("Ammo"));

            // The next tap reloads instead of firing: 5 rounds move from the reserve of 20,
            // leaving 15, and the reload sound is logged.
            Play("wait 80\ntap Fire");
            Assert.Equal("5/15", TextOf("Ammo"));
            Assert.Contains("sound: M24 reload", Log);
        }

        [Fact]
        public void BodyShotBleedsAndHeadShotRunsTheBulletClipThenKills()
        {
            Play("tap Play\ntap Yes, Sir!");
            HealthElement enemy = Find<HealthElement>();

            // A body shot takes 50 health, leaving 50, and spawns blood.
            AimAt("body");
            Play("tap Fire");
            Assert.Equal(50, enemy.Health);
            Assert.Contains("particles: Blood", Log);

            Play("wait 80");
            AimAt("head");
            // Five frames after a head shot, the game is paused and the bullet clip camera has
            // replaced the main camera, while the damage is still not applied.
            Play("tap Fire\nwait 5");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Find<CameraPresent>().IsPresent);
            Assert.Null(Camera.main);
            Assert.Equal(50, enemy.Health);

            // After 60 more frames the clip ends and time runs again. The enemy is gone and one
            // head kill is recorded.
            Play("wait 60");
            Assert.Equal(1f, Time.timeScale);
            Assert.NotNull(Camera.main);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal(new[] { Kill.Head }, ControllerGame.GetInstance().Kills);
        }

        [Fact]
        public void KillingEveryEnemyPaysSavesAndOpensWinThenNextShowsAnAd()
        {
            // Level index 0 opens under the briefing, which is dismissed before aiming.
            StartLevel(0);
            Play("tap Yes, Sir!");
            HealthElement enemy = Find<HealthElement>();
            AimAt("head");
            Play("tap Fire");
            // Up to 200 frames are stepped while the head-shot clip plays and the enemy is still
            // active.
            for (int i = 0; i < 200 && enemy.gameObject.activeSelf; i++)
            {
                Engine.Frame();
            }
            // The Win panel appears between 20 and 30 frames after the kill.
            Play("wait 20");
            Assert.DoesNotContain("panel: Win", Commands.Shown());

            Play("wait 10");
            Assert.Contains("panel: Win", Commands.Shown());
            // $200 for the level, $100 for the head kill, $100 for full health.
            Assert.Equal("$400", TextOf("WinPanel/Reward"));
            Stars stars = Find<WinPanel>().Stars;
            Assert.True(stars.Excellent.activeSelf && !stars.Good.activeSelf && !stars.Finished.activeSelf);
            // Reading the config back from the save shows the win was written: the money, the
            // level's rating and access to the next level.
            Config.GetInstance().Load();
            Assert.Equal(400, Config.GetInstance().Money.Amount);
            Assert.Equal(LevelStatus.Excellent, Config.GetInstance().Levels[0].Status);
            Assert.True(Config.GetInstance().Levels[1].Access);
            Assert.DoesNotContain("ad: interstitial shown", Log);

            // The interstitial ad is shown only on Next, which then loads level index 1 with its
            // two enemies.
            Play("tap Next");
            Assert.Contains("ad: interstitial shown", Log);
            Assert.Equal(1, MainController.GetInstance().Level);
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<HealthElement>().Length);
        }

        [Fact]
        public void EnemyFireLowersHealthAndAtZeroThePlayerLoses()
        {
            StartLevel(1);

            // The health slider is a fraction of 100, so 30 damage leaves 0.7.
            Play("enemy-shoot 30");
            Assert.Equal(0.7f, Commands.Find<Slider>("GamePanel/Health", 1).value, 3);

            // Another 70 damage brings health to 0. Within 25 frames the Lose panel shows, the
            // enemy AI entity is switched off, the broadcast is logged and no money is paid.
            Play("enemy-shoot 70\nwait 25");
            Assert.Contains("panel: Lose", Commands.Shown());
            Assert.False(Find<EntityRig>().Entity.IsActive);
            Assert.Contains("ai: broadcast sniperChannel sniper", Log);
            Assert.Equal(0, Config.GetInstance().Money.Amount);

            // Replay restarts the level with full health and only the game panel.
            Play("tap LosePanel/Replay");
            Assert.Equal(100f, Find<PlayerManager>().Health);
            Assert.Equal(new[] { "panel: Game" }, Commands.Shown());
        }

        [Fact]
        public void PauseFreezesTimeUntilResumeAndOffersReplayAndMenu()
        {
            StartLevel(1);
            GameManager game = Find<GameManager>();

            // Pause stops time, and Resume starts it again and leaves only the game panel.
            Play("tap Pause");
            Assert.Contains("panel: Pause", Commands.Shown());
            Assert.Equal(0f, Time.timeScale);

            Play("tap Resume");
            Assert.Equal(new[] { "panel: Game" }, Commands.Shown());
            Assert.Equal(1f, Time.timeScale);

            // Replay from the pause panel builds a new GameManager. Both Replay and Menu set time
            // back to 1, so the next scene does not stay frozen.
            Play("tap Pause\ntap PausePanel/Replay");
            Assert.NotSame(game, Find<GameManager>());
            Assert.Equal(1f, Time.timeScale);

            Play("tap Pause\ntap PausePanel/Menu");
            Assert.NotNull(Find<MainPanel>());
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void WeaponPickerBuysThenPutsTheRifleInHand()
        {
            // Money is set before the level starts, so the picker shows $1500.
            Config.GetInstance().Money.Amount = 1500;
            StartLevel(1);

            // The weapon picker pauses the game while it is open.
            Play("tap WEAPONS");
            Assert.Contains("panel: SelectWeapon", Commands.Shown());
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("$1500", TextOf("SelectWeaponPanel/Money"));
            // The second WeaponItem found is taken as the $1000 rifle, which depends on the order
            // FindObjectsOfType returns them in.
            WeaponItem awp = UnityEngine.Object.FindObjectsOfType<WeaponItem>()[1];
            Assert.Equal(new[] { "$1000", "BUY" }, new[] { awp.Price.text, awp.EquipText.text });

            // Buying pays $1000 out of $1500 and puts rifle2 in the hand at once.
            Play("tap BUY");
            Assert.Equal("$500", TextOf("SelectWeaponPanel/Money"));
            Assert.Equal(new[] { "ALREADY OWNED", "SELECT" }, new[] { awp.Price.text, awp.EquipText.text });
            Assert.Equal("rifle2", Find<WeaponsManager>().Weapon.Id);

            // Closing resumes the game with rifle2's ammo, 5 loaded and 25 in reserve, and with
            // its icon.
            Play("tap Close");
            Assert.Equal(new[] { "panel: Game" }, Commands.Shown());
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("5/25", TextOf("Ammo"));
            Assert.Equal("rifle2", Commands.Find<Image>("GamePanel/Icon", 1).sprite.name);
        }
    }
}
