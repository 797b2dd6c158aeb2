/*
 * Rifle whose only own member is a fixed Id, matched by Weapon.CreateWeapon and against inventory
 * item ids.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Barrett : Weapon
    {
        private string _id = "rifle4";

        public override string Id
        {
            get { return _id; }
        }
    }
}
