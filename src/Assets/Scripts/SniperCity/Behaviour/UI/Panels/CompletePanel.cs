/*
 * Level-complete screen that shows the cash reward and offers buttons to return to the menu or
 * open a store page, each playing the tap sound first.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class CompletePanel : UnityPanel
    {
        public Button Menu;
        public Button More;

        public Stars Stars;

        public Text Reward;

        private GamePanelsManager _gamePanelsManager;

        public override Panel Type { get { return Panel.Complete; } }

        public override void Initialize()
        {
            // The manager is looked up once here, and the handlers below depend on Initialize
            // having run.
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            Menu.onClick.AddListener(MenuHandler);
            More.onClick.AddListener(MoreHandler);
        }

        public void SetReward(int reward)
        {
            // A reward of 350 is shown as "$350".
            Reward.text = string.Format("${0}", reward);
        }

        private void MenuHandler()
        {
            _gamePanelsManager.PlayOnClick();
            // Leaves gameplay through MainController instead of switching panels within this
            // manager.
            MainController.GetInstance().LoadMenu();
        }

        private void MoreHandler()
        {
            _gamePanelsManager.PlayOnClick();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
    }
}
