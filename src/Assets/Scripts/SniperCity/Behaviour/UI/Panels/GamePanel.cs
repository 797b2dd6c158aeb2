/*
 * Gameplay HUD showing health, ammo, crosshair and the current weapon icon. It forwards pause and
 * weapon selection to other panels and lets gameplay code attach aim and fire actions. When the
 * settings choose the right hand, Initialize mirrors the joystick, fire, aim and zoom controls to
 * the opposite side. The weapon icon is reloaded each time the panel becomes active, so it follows
 * changes made in the weapon selection panel.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class GamePanel : UnityPanel
    {
        public Radar Radar;
        public Joystick Joystick;
        public Scope Scope;
        public Slider Health;
        public Button Pause;
        public Button Aim;
        public Button Fire;
        public Button Select;
        public Image Crosshair;
        public Image Icon;
        public Text Ammo;

        private GamePanelsManager _gamePanelsManager;

        public override Panel Type { get { return Panel.Game; } }

        /// <summary>
        /// Reads only the config singleton, not the manager found in Initialize.
        /// </summary>
        private void OnEnable()
        {
            UpdateWeaponIcon(Config.GetInstance().Inventory.Current.Id);
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            Radar.Initialize();
            Pause.onClick.AddListener(PauseHandler);
            Select.onClick.AddListener(SelectHandler);
            if(Config.GetInstance().Settings.Hand == Hand.Right)
            {
                SetRightHand();
            }
        }

        public void SetCrosshair(bool active)
        {
            Crosshair.gameObject.SetActive(active);
        }

        public void SetAmmo(int cage, int amount)
        {
            // SetAmmo(5, 30) shows "5/30".
            Ammo.text = string.Format("{0}/{1}", cage, amount);
        }

        public void SetAimHandler(UnityAction aimHandler)
        {
            // Each call adds another listener without removing earlier ones.
            Aim.onClick.AddListener(aimHandler);
        }

        public void SetFireHandler(UnityAction fireHandler)
        {
            Fire.onClick.AddListener(fireHandler);
        }

        private void PauseHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.Pause);
        }

        private void SelectHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.SelectWeapon);
        }

        private void UpdateWeaponIcon(string id)
        {
            Icon.sprite = LoadSprite(id);
        }

        private void SetRightHand()
        {
            // Each control's horizontal offset is negated and its anchors move to the other bottom
            // corner. For example, a joystick anchored bottom-left at (150, 120) ends at (-150,
            // 120) from the bottom-right corner, the same distance from the other edge.
            float x = Joystick.GetComponent<RectTransform>().anchoredPosition.x * -1;
            float y = Joystick.GetComponent<RectTransform>().anchoredPosition.y;
            Joystick.GetComponent<RectTransform>().anchorMin = Vector2.right;
            Joystick.GetComponent<RectTransform>().anchorMax = Vector2.right;
            Joystick.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x = Fire.GetComponent<RectTransform>().anchoredPosition.x * -1;
            y = Fire.GetComponent<RectTransform>().anchoredPosition.y;
            // Fire and aim move to the bottom-left anchor (0, 0), opposite the joystick's new
            // anchor.
            Fire.GetComponent<RectTransform>().anchorMin = Vector2.zero;
            Fire.GetComponent<RectTransform>().anchorMax = Vector2.zero;
            Fire.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x = Aim.GetComponent<RectTransform>().anchoredPosition.x * -1;
            y = Aim.GetComponent<RectTransform>().anchoredPosition.y;
            Aim.GetComponent<RectTransform>().anchorMin = Vector2.zero;
            Aim.GetComponent<RectTransform>().anchorMax = Vector2.zero;
            Aim.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            // The zoom control keeps its anchors, so only its offset from them is negated.
            x = Scope.Zoom.GetComponent<RectTransform>().anchoredPosition.x * -1;
            y = Scope.Zoom.GetComponent<RectTransform>().anchoredPosition.y;
            Scope.Zoom.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        }

        private Sprite LoadSprite(string id)
        {
            // Loads the sprite named by the weapon id from the GunIcon folder under Resources;
            // Resources.Load returns null when none exists, which leaves the icon empty.
            return Resources.Load<Sprite>(Path.Combine("GunIcon", id));
        }
    }
}
