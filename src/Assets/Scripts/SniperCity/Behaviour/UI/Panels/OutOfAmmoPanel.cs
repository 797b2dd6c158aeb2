/*
 * Game-scene panel for Panel.OutOfAmmo with two exits: Menu loads the menu scene and Replay
 * reloads the game scene at the same MainController.Level. Each handler first plays the click
 * sound through the GamePanelsManager found in Initialize, so Initialize must run before any
 * click.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class OutOfAmmoPanel : UnityPanel
    {
        public override Panel Type
        {
            get { return Panel.OutOfAmmo; }
        }

        public Button Menu;
        public Button Replay;

        private GamePanelsManager _gamePanelsManager;

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Menu.onClick.AddListener(MenuHandler);
            Replay.onClick.AddListener(ReplayHandler);
        }

        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();

            MainController.GetInstance().LoadMenu();
        }

        private void ReplayHandler()
        {
            _gamePanelsManager.PlayOnClick();

            MainController.GetInstance().ReloadGame();
        }
    }
}
