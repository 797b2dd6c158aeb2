using System;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// The player's money; a negative amount to Add takes money away.
    /// </summary>
    [Serializable]
    public class Money
    {
        public int Amount;

        public void Add(int amount)
        {
            Amount += amount;
        }
    }
}
