/*
 * Rifle that reuses all Weapon behaviour and only fixes its Id, which Weapon.CreateWeapon and
 * inventory entries match on.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class AWP : Weapon
    {
        private string _id = "rifle2";

        public override string Id
        {
            get { return _id; }
        }
    }
}
