using System.Linq;

namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// Equips or buys the previewed rifle; reads Config afresh each time, since Load overwrites it
    /// in place.
    /// </summary>
    public class InventoryController
    {
        private static readonly InventoryController _instance = new InventoryController();

        public string PreviewItemId;

        private InventoryController()
        {

        }

        public static InventoryController GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Equips the previewed item when it is owned.
        /// </summary>
        public bool TryEquip()
        {
            Item item = GetItem(PreviewItemId);

            if (item == null || !item.Access)
            {
                return false;
            }

            Config.GetInstance().Inventory.Current = item;

            return true;
        }

        /// <summary>
        /// Buys and equips the previewed item and saves; an owned or unaffordable one changes nothing.
        /// </summary>
        public bool TryBuy()
        {
            Item item = GetItem(PreviewItemId);

            if (item == null || item.Access || Config.GetInstance().Money.Amount < item.Price)
            {
                return false;
            }

            Config.GetInstance().Money.Add(-item.Price);
            item.Access = true;
            Config.GetInstance().Inventory.Current = item;
            Config.GetInstance().Save();

            return true;
        }

        public Item GetItem(string id)
        {
            return Config.GetInstance().Inventory.Items.FirstOrDefault(i => i.Id == id);
        }
    }
}
