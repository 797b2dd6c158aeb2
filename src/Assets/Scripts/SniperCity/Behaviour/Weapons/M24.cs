/*
 * Weapon subclass whose only own member is a fixed Id, the same id Config gives its free default
 * rifle.
 */
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons
{
    public class M24 : Weapon
    {
        private string _id = "rifle1";

        public override string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
