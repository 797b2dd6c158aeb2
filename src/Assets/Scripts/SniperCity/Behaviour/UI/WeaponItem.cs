/*
 * One row of the in-game weapon list. Initialize fills the icon, price and button label from an
 * inventory item. The button copies the row's id into InventoryController.PreviewItemId, then
 * equips the item if it can or buys it otherwise. After a success, Config is saved,
 * WeaponsManager.UpdateWeapon is called, and only this row's labels are re-read from
 * InventoryController.
 */
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class WeaponItem : MonoBehaviour
    {
        public Image Icon;
        public Text Price;
        public Button Equip;
        public Text EquipText;

        private ItemPreview _itemPreview;
        private WeaponsManager _weaponsManager;
        private GamePanelsManager _gamePanelsManager;

        public void Initialize(ref SniperCity.Item item)
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();
            _weaponsManager = FindObjectOfType<WeaponsManager>();

            _itemPreview = new ItemPreview(item.Id);
            Icon.sprite = _itemPreview.Sprite;
            // Owned items show "ALREADY OWNED" and "SELECT"; others show their price, e.g.
            // "$3000", and "BUY".
            Price.text = item.Access ? "ALREADY OWNED" : string.Format("${0}", item.Price);
            EquipText.text = item.Access ? "SELECT" : "BUY";

            Equip.onClick.AddListener(EquipHandler);
        }

        private void EquipHandler()
        {
            _gamePanelsManager.PlayOnClick();

            // Set before the attempts because TryEquip and TryBuy take no id and act on this
            // field.
            InventoryController.GetInstance().PreviewItemId = _itemPreview.Id;
            if (InventoryController.GetInstance().TryEquip())
            {
                PurchaseCompleted();
            }
            else if (InventoryController.GetInstance().TryBuy())
            {
                PurchaseCompleted();
            }
        }

        private void PurchaseCompleted()
        {
            Config.GetInstance().Save();

            UpdateWeaponItem();
        }

        private void UpdateWeaponItem()
        {
            _weaponsManager.UpdateWeapon();

            // Reads the item fresh from InventoryController by id so the labels reflect the state
            // after the purchase.
            SniperCity.Item item = InventoryController.GetInstance().GetItem(_itemPreview.Id);
            Price.text = item.Access ? "ALREADY OWNED" : string.Format("${0}", item.Price);

            EquipText.text = item.Access ? "SELECT" : "BUY";
        }
    }
}
