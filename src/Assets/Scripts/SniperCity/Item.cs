using System;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// A store rifle; Id matches its Weapon's Id, and Access means owned.
    /// </summary>
    [Serializable]
    public class Item
    {
        public string Name;
        public string Id;
        public int Price;
        public bool Access;
    }
}
