/*
 * Title menu. It sets the game title and routes Play, Settings, Store and Exit to other menu
 * panels, while More opens an external store page.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class MenuPanel : Base.UnityPanel
    {
        public Text GameName;
        public Button Play;
        public Button Settings;
        public Button Store;
        public Button More;
        public Button Exit;

        private MenuPanelsManager _mainMenu;

        public override Panel Type { get { return Panel.Menu; } }

        public override void Initialize()
        {
            // Stored for the tap sound and the panel switches that every handler uses.
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            // Rich-text color tags style the second line.
            GameName.text = "Sniper City\n<color=#FF0114FF>Assassin Soldier</color>";
            Play.onClick.AddListener(PlayHandler);
            Settings.onClick.AddListener(SettingsHandler);
            Store.onClick.AddListener(StoreHandler);
            More.onClick.AddListener(MoreHandler);
            Exit.onClick.AddListener(ExitHandler);
        }

        /// <summary>
        /// The loop stops at the first accessible level, so l ends as 0 or 1. With any accessible
        /// level, the level-select panel opens. With none, l is 0, so the interstitial is shown and
        /// the game loads directly from the menu.
        /// </summary>
        private void PlayHandler()
        {
            _mainMenu.PlayOnClick();
            int l = 0;
            for (int i = 0; i < Config.GetInstance().Levels.Length; i++)
            {
                if (Config.GetInstance().Levels[i].Access)
                {
                    l++;
                    break;
                }
            }

            if (l > 0)
            {
                _mainMenu.SwitchPanel(Panel.Level);
            }
            else
            {
                if (l <= 1)
                {
                    AdController.GetInstance().ShowInterstitial();
                }

                MainController.GetInstance().LoadGame();
            }
        }

        private void SettingsHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Settings);
        }

        private void StoreHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Store);
        }

        private void MoreHandler()
        {
            _mainMenu.PlayOnClick();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }

        private void ExitHandler()
        {
            _mainMenu.PlayOnClick();
            // Exit opens the PreClose panel rather than quitting directly.
            _mainMenu.SwitchPanel(Panel.PreClose);
        }
    }
}
