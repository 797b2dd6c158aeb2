/*
 * Runs the in-game UI. It gathers the seven gameplay panels, initializes them, hides them all and
 * shows the Game panel. After that, each switch closes and hides the previous panel before showing
 * the next. It also exposes typed panel lookups and one-shot sound effects for panel buttons.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Managers
{
    public class GamePanelsManager : MonoBehaviour
    {
        public AudioSource FX;
        public AudioClip Tap;
        public AudioClip Win;
        public AudioClip Lose;
        public AudioClip Congratulation;

        private List<UnityPanel> _unityPanels;

        private UnityPanel _openPanel;

        public void Initialize()
        {
            // Panels are looked up while still active, because FindObjectOfType skips inactive
            // objects. Hiding happens only after every panel is found and initialized, and
            // SwitchPanel then opens Game with no previous panel to close.
            _unityPanels = new List<UnityPanel>();
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Game));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Pause));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Win));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Lose));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.OutOfAmmo));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Complete));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.SelectWeapon));

            foreach (var panel in _unityPanels)
            {
                panel.Initialize();
            }

            HideAllPanels();
            SwitchPanel(Panel.Game);
        }

        public void SwitchPanel(Panel panelType)
        {
            // Single throws if no registered panel has this type, or if more than one does.
            UnityPanel panel = _unityPanels.Single(p => p.Type == panelType);

            // Switching to the panel already open is ignored, so its Open animation is not
            // replayed.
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

        private void HideAllPanels()
        {
            foreach (var panel in _unityPanels)
            {
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Matches the exact runtime type, so asking for a base class finds nothing and throws.
        /// </summary>
        public T GetPanel<T>() where T : UnityPanel
        {
            return _unityPanels.Single(p => p.GetType() == typeof(T)) as T;
        }

        /// <summary>
        /// PlayOneShot lets taps overlap other clips on the same source instead of cutting them
        /// off.
        /// </summary>
        public void PlayOnClick()
        {
            FX.PlayOneShot(Tap);
        }

        public void PlayOnWin()
        {
            FX.PlayOneShot(Win);
        }

        public void PlayOnLose()
        {
            FX.PlayOneShot(Lose);
        }

        public void PlayOnCongratulation()
        {
            FX.PlayOneShot(Congratulation);
        }
    }
}
