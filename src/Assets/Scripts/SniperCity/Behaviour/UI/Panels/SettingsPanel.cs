/*
 * Menu-scene settings form. It loads sensitivity and hand from Config into a slider and a
 * dropdown; on Apply it writes them back, saves Config and returns to the Main panel.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class SettingsPanel : UnityPanel
    {    
        public Slider Sensitivity;
        public Dropdown Hand;
        public Button Apply;

        private MenuPanelsManager _mainMenu;

        public override Panel Type
        {
            get { return Panel.Settings; }
        }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            // The range is set before the value so a stored sensitivity is clamped to 0.2–1.2
            // rather than the slider's previous range; a saved 1.1 would otherwise be cut to 1
            // under the default 0–1.
            Sensitivity.minValue = 0.2f;
            Sensitivity.maxValue = 1.2f;
            Sensitivity.value = Config.GetInstance().Settings.Sensitivity;

            // Dropdown index and Hand enum convert by a plain cast, so the dropdown's option order
            // must follow the enum's order.
            Hand.value = (int)Config.GetInstance().Settings.Hand;

            Apply.onClick.AddListener(ApplyHandler);
        }

        private void ApplyHandler()
        {
            _mainMenu.PlayOnClick();

            Config.GetInstance().Settings.Sensitivity = Sensitivity.value;
            Config.GetInstance().Settings.Hand = (Hand) Hand.value;
            Config.GetInstance().Save();
            
            _mainMenu.SwitchPanel(Panel.Main);
        }    
    }
}
