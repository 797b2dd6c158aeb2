/*
 * Rifle that inherits all Weapon behaviour; its fixed Id is what Weapon.CreateWeapon and the
 * inventory match on.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class Cheytac : Weapon
    {
        private string _id = "rifle5";

        public override string Id
        {
            get { return _id; }
        }
    }
}
