using System;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// Every rifle in the store, and the one equipped.
    /// </summary>
    [Serializable]
    public class Inventory
    {
        public Item[] Items;
        public Item Current;
    }
}
