/*
 * Menu-scene confirmation shown before quitting. Yes closes the application, No returns to the
 * Main panel, and Rate opens a fixed address with Application.OpenURL. Each button plays the click
 * sound through the MenuPanelsManager found in Initialize.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class PreClosePanel : UnityPanel
    {
        public Button Yes;
        public Button No;
        public Button Rate;

        private MenuPanelsManager _mainMenu;

        public override Panel Type
        {
            get { return Panel.PreClose; }
        }

        private void OnEnable()
        {
            // Banners are reset only when the IAS_Manager singleton exists and reports
            // Main_IASReady; otherwise showing the panel does nothing extra.
            if (IAS_Manager.Instance != null && IAS_Manager.Instance.Main_IASReady)
            {
                IAS_Manager.Instance.ResetMainBanners(-1);
            }
        }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            Yes.onClick.AddListener(YesHandler);
            No.onClick.AddListener(NoHandler);
            Rate.onClick.AddListener(RateHandler);
        }

        private void YesHandler()
        {
            _mainMenu.PlayOnClick();

            Application.Quit();
        }

        private void NoHandler()
        {
            _mainMenu.PlayOnClick();

            _mainMenu.SwitchPanel(Panel.Main);
        }

        private void RateHandler()
        {
            _mainMenu.PlayOnClick();
            
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.CitySniper");
        }
    }
}
