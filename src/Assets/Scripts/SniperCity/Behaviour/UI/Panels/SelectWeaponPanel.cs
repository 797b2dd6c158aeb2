/*
 * In-game weapon shop that pauses the game while shown, setting Time.timeScale to 0 on enable and
 * back to 1 on disable. Initialize hands the inventory item array and the WeaponItem template to
 * Container.FillContainer. Close plays the click sound and returns to the Game panel.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class SelectWeaponPanel : UnityPanel
    {
        public override Panel Type
        {
            get { return Panel.SelectWeapon; }
        }

        public Text Money;
        public Button ClosePanel;
        public GameObject WeaponItem;
        public Container Container;

        private GamePanelsManager _gamePanelsManager;

        private void OnEnable()
        {
            Time.timeScale = 0f;
        }

        private void OnDisable()
        {
            Time.timeScale = 1f;
        }

        private void LateUpdate()
        {
            // LateUpdate still runs every frame at timeScale 0, so the balance stays current after
            // purchases made from the item rows while the game is paused.
            Money.text = string.Format("${0}", Config.GetInstance().Money.Amount);
        }

        #region Overrides of UnityPanel

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Container.FillContainer(ref Config.GetInstance().Inventory.Items, ref WeaponItem);

            ClosePanel.onClick.AddListener(CloseHandler);
        }

        #endregion

        private void CloseHandler()
        {
            _gamePanelsManager.PlayOnClick();

            _gamePanelsManager.SwitchPanel(Panel.Game);
        }
    }
}
