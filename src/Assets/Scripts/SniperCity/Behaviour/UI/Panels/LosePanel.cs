/*
 * Defeat screen offering a return to the menu or a replay through MainController.ReloadGame, each
 * after the tap sound.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class LosePanel : UnityPanel
    {
        public Button Menu;
        public Button Replay;

        private GamePanelsManager _gamePanelsManager;

        public override Panel Type { get { return Panel.Lose; } }

        public override void Initialize()
        {
            // The handlers use this manager for sound, so Initialize must run before any button is
            // pressed.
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
