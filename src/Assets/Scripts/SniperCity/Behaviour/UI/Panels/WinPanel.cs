/*
 * Game-scene victory panel with Menu, Replay and Next buttons and a reward label filled by
 * SetReward. Next plays the click, asks AdController for an interstitial, advances
 * MainController.Level and loads the game scene. At the last level the index stays put, so Next
 * replays that level.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class WinPanel : UnityPanel
    {
        public Button Menu;
        public Button Replay;
        public Button Next;
        public Stars Stars;
        public Text Reward;

        private GamePanelsManager _gamePanelsManager;

        #region Overrides of UnityPanel

        public override Panel Type
        {
            get { return Panel.Win; }
        }


        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Menu.onClick.AddListener(MenuHandler);
            Replay.onClick.AddListener(ReplayHandler);
            Next.onClick.AddListener(NextHandler);
        }

        #endregion

        public void SetReward(int reward)
        {
            Reward.text = string.Format("${0}", reward);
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

        private void NextHandler()
        {
            _gamePanelsManager.PlayOnClick();

            // The ad request happens before the scene load; AdController skips it silently when no
            // interstitial is ready or one is still loading.
            AdController.GetInstance().ShowInterstitial();

            MainController.GetInstance().SetNextLevelId();

            MainController.GetInstance().LoadGame();
        }
    }
}
