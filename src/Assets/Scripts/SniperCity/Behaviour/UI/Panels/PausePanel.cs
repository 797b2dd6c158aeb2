/*
 * Pause menu for the game scene. While its object is enabled, the global Time.timeScale is 0,
 * which freezes time-scaled movement and physics; disabling the object restores 1. Resume hands
 * control back to the Game panel through GamePanelsManager. Menu and Replay leave for the menu
 * scene or a fresh game scene. Every button plays the click sound first.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class PausePanel : UnityPanel
    {
        public Button Menu;
        public Button Resume;
        public Button Replay;

        private GamePanelsManager _gamePanelsManager;

        #region Overrides of UnityPanel

        public override Panel Type
        {
            get { return Panel.Pause; }
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Menu.onClick.AddListener(MenuHandler);
            Resume.onClick.AddListener(ResumeHandler);
            Replay.onClick.AddListener(ReplayHandler);
        }

        #endregion

        private void OnEnable()
        {
            // The pause is set on enable rather than in a handler, so every path that shows this
            // panel pauses the game.
            Time.timeScale = 0f;
        }

        private void OnDisable()
        {
            // Normal speed comes back on any hide, including the Resume switch and the object
            // being destroyed by a scene load.
            Time.timeScale = 1f;
        }

        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();

            MainController.GetInstance().LoadMenu();
        }

        private void ResumeHandler()
        {
            _gamePanelsManager.PlayOnClick();

            _gamePanelsManager.SwitchPanel(Panel.Game);
        }

        private void ReplayHandler()
        {
            _gamePanelsManager.PlayOnClick();

            MainController.GetInstance().ReloadGame();
        }
    }
}
