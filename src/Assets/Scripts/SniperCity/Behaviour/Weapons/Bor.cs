/*
 * Weapon subclass adding nothing but a fixed Id, matched by Weapon.CreateWeapon and inventory
 * entries.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Bor : Weapon
    {
        private string _id = "rifle3";

        public override string Id
        {
            get { return _id; }
        }
    }
}
