/*
 * Runs the main menu UI. Awake initializes MainController. Start requests an interstitial ad,
 * gathers and initializes the six menu panels and opens Main. SwitchPanel closes and deactivates
 * the current panel before activating and opening the next.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Controllers;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Managers
{
    public class MenuPanelsManager : MonoBehaviour
    {
        public AudioSource FX;
        public AudioClip Tap;

        private List<UnityPanel> _unityPanels;

        private UnityPanel _openPanel;

        private void Awake()
        {
            // Done in Awake because every Awake in the scene runs before any Start, including this
            // object's Start, which initializes panels that read config data such as money.
            MainController.GetInstance().Initialize();
        }

        private void Start()
        {
            AdMob_Manager.Instance.LoadInterstitial(false, false);

            // Panels are not hidden here; the only panels deactivated are the ones SwitchPanel
            // replaces.
            _unityPanels = new List<UnityPanel>();
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Menu));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Main));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Level));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Settings));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Store));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.PreClose));

            foreach (var panel in _unityPanels)
            {
                panel.Initialize();
            }

            SwitchPanel(Panel.Main);
        }

        /// <summary>
        /// Throws if the type is not registered exactly once; reopening the current panel is
        /// ignored.
        /// </summary>
        public void SwitchPanel(Panel panelType)
        {
            UnityPanel panel = _unityPanels.Single(p => p.Type == panelType);

            if (_openPanel != null && _openPanel.Type == panel.Type)
            {
                return;
            }

            if (_openPanel != null)
            {
                _openPanel.Close();
                _openPanel.gameObject.SetActive(false);
                _openPanel = null;
            }

            panel.gameObject.SetActive(true);
            panel.Open();
            _openPanel = panel;
        }

        public void PlayOnClick()
        {
            FX.PlayOneShot(Tap);
        }
    }
}
