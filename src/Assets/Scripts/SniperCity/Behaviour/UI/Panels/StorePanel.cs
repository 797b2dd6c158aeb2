/*
 * Menu-scene store that shows the equipped weapon, the balance, a large preview with its price,
 * and item lists spread over several containers. PreviewHandler records the chosen id in
 * InventoryController.PreviewItemId, and the Equip button then acts on that id: it equips the item
 * if it can and buys it otherwise. After either succeeds, Config is saved and the icon, balance
 * and preview are refreshed, with the preview set back to the current item. Sprites come from
 * ItemPreview objects that Initialize builds once per inventory item.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class StorePanel : UnityPanel
    {
        public override Panel Type
        {
            get { return Panel.Store; }
        }
        
        public Image Icon;
        public Image Preview;

        public Text Money;
        public Text Price;
        public Button Equip;
        
        public GameObject Item;
        public Container[] Container;
        /// <summary>
        /// Built in the same order as Inventory.Items; it is the only source GetSprite searches.
        /// </summary>
        private ItemPreview[] _itemPreview;

        private MenuPanelsManager _mainMenu;

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();

            int length = Config.GetInstance().Inventory.Items.Length;
            _itemPreview = new ItemPreview[length];
            for (int i = 0; i < length; i++)
            {
                _itemPreview[i] = new ItemPreview(Config.GetInstance().Inventory.Items[i].Id);
            }

            Icon.sprite = GetSprite(Config.GetInstance().Inventory.Current.Id);
            Money.text = string.Format("${0}", Config.GetInstance().Money.Amount);

            int index = 0;
            // One running index is shared by reference across all containers, so FillContainer can
            // advance it and each container sees where the previous one left off.
            for (int i = 0; i < Container.Length; i++)
            {
                Container[i].FillContainer(ref Config.GetInstance().Inventory.Items, ref Item, ref index);
            }
            
            Equip.onClick.AddListener(EquipHandler);

            PreviewHandler(Config.GetInstance().Inventory.Current.Id);
        }

        private Sprite GetSprite(string id)
        {
            // With no matching id, the result is this new empty Sprite rather than null.
            Sprite result = new Sprite();

            for (int i = 0; i < _itemPreview.Length; i++)
            {
                if (_itemPreview[i].Id.Equals(id))
                {
                    result = _itemPreview[i].Sprite;
                    break;
                }
            }

            return result;
        }

        private string GetPrice(string id)
        {
            // An id not found in the inventory falls back to this freshly constructed Item, whose
            // Access and Price then decide the label.
            SniperCity.Item result = new SniperCity.Item();

            for (int i = 0; i < Config.GetInstance().Inventory.Items.Length; i++)
            {
                if (Config.GetInstance().Inventory.Items[i].Id.Equals(id))
                {
                    result = Config.GetInstance().Inventory.Items[i];
                    break;
                }
            }

            return result.Access ? "ALREADY OWNED" : string.Format("${0}", result.Price);
        }

        public void PreviewHandler(string id)
        {
            // The Equip button acts on whatever id was last stored here, since TryEquip and TryBuy
            // are called without an id.
            InventoryController.GetInstance().PreviewItemId = id;
            Preview.sprite = GetSprite(id);
            Price.text = GetPrice(id);
        }

        private void EquipHandler()
        {
            _mainMenu.PlayOnClick();

            // TryBuy runs only when TryEquip returns false; when both fail, nothing is saved or
            // refreshed.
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

            UpdateStorePanel();
        }

        private void UpdateStorePanel()
        {
            Icon.sprite = GetSprite(Config.GetInstance().Inventory.Current.Id);
            Money.text = string.Format("${0}", Config.GetInstance().Money.Amount);

            // Resets the preview to the current item, so after a successful buy or equip the large
            // preview shows the equipped weapon.
            PreviewHandler(Config.GetInstance().Inventory.Current.Id);
        }
    }
}
