/*
 * Main screen that shows the player's money and an info button explaining how money and stars are
 * earned. Money is refreshed on Initialize and again each time the panel is enabled. Enabling also
 * resets the backscreen banners when that ad manager exists and reports them ready.
 */
using System;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class MainPanel : Base.UnityPanel
    {
        public Button Info;
        public Text Money;

        private MenuPanelsManager _mainMenu;

        public override Panel Type { get { return Panel.Main; } }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            UpdateMainPanel();
            Info.onClick.AddListener(MoneyHandler);
        }

        private void OnEnable()
        {
            if (IAS_Manager.Instance != null && IAS_Manager.Instance.Backscreen_IASReady)
            {
                IAS_Manager.Instance.ResetBackscreenBanners();
            }
            // OnEnable can run before MainController is initialized, which is why UpdateMainPanel
            // checks IsInit and Initialize refreshes the text again.
            UpdateMainPanel();
        }

        private void MoneyHandler()
        {
            _mainMenu.PlayOnClick();
            string s = "<color=red>MONEY</color>\n" +
                       "Earn <color=#00C000FF>200$</color> for completing each level\n" +
                       "Earn <color=#00C000FF>50$</color> for each kill\n" +
                       "Earn <color=#00C000FF>100$</color> for each kill by Headshot\n" +
                       "Earn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health\n" +
                       "<color=red>STARS</color>\n" +
                       "To earn all the stars you must kill all the headshot and to have 60% plus health";

            // The OK button runs an empty action, and the text uses rich-text color tags.
            ModalDialog.Instance.ShowDialog(new ModalDialogDetails()
            {
                Header = "<color=#0071BCFF>INFO</color>",
                Label = s,
                btn1Details = new EventButtonDetails()
                {
                    Title = "OK",
                    EventsAction = () => { }
                },
            });
        }

        private void UpdateMainPanel()
        {
            if (MainController.GetInstance().IsInit)
            {
                // An amount of 1200 is shown as "$1200".
                Money.text = string.Format("${0}", Config.GetInstance().Money.Amount);
            }
        }
    }
}
