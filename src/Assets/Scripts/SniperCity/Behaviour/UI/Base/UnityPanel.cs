/*
 * Base for the UI panels. Each subclass reports its Panel value through Type and wires its
 * controls in Initialize. CreatePanel maps a Panel value to the matching component already present
 * in the scene, so the panel managers collect existing instances rather than build new ones. Open
 * and Close only drive an "Open" bool on an optional Animator and leave activating the GameObject
 * to the caller.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Base
{
    public abstract class UnityPanel : MonoBehaviour
    {
        public abstract Panel Type { get; }
        public abstract void Initialize();

        /// <summary>
        /// Returns the instance of the matching type found by FindObjectOfType, which skips
        /// inactive objects, so the result is null when that panel is disabled or absent.
        /// Panel.Menu and any value not listed fall through to MenuPanel.
        /// </summary>
        public static UnityPanel CreatePanel(Panel panel)
        {
            UnityPanel p;

            switch (panel)
            {
                case Panel.Level:
                    p = FindObjectOfType<LevelPanel>();
                    break;
                case Panel.Main:
                    p = FindObjectOfType<MainPanel>();
                    break;
                case Panel.Settings:
                    p = FindObjectOfType<SettingsPanel>();
                    break;
                case Panel.Store:
                    p = FindObjectOfType<StorePanel>();
                    break;
                case Panel.PreClose:
                    p = FindObjectOfType<PreClosePanel>();
                    break;
                case Panel.Pause:
                    p = FindObjectOfType<PausePanel>();
                    break;
                case Panel.Win:
                    p = FindObjectOfType<WinPanel>();
                    break;
                case Panel.Lose:
                    p = FindObjectOfType<LosePanel>();
                    break;
                case Panel.OutOfAmmo:
                    p = FindObjectOfType<OutOfAmmoPanel>();
                    break;
                case Panel.Complete:
                    p = FindObjectOfType<CompletePanel>();
                    break;
                case Panel.SelectWeapon:
                    p = FindObjectOfType<SelectWeaponPanel>();
                    break;
                case Panel.Game:
                    p = FindObjectOfType<GamePanel>();
                    break;
                default:
                    p = FindObjectOfType<MenuPanel>();
                    break;
            }

            return p;
        }

        /// <summary>
        /// Without an Animator this does nothing; the managers activate the GameObject before
        /// calling it.
        /// </summary>
        public virtual void Open()
        {
            Animator a = GetComponent<Animator>();

            if (a != null)
            {
                a.SetBool("Open", true);
            }
        }

        public virtual void Close()
        {
            Animator a = GetComponent<Animator>();

            if (a != null)
            {
                a.SetBool("Open", false);
            }
        }
    }
}
