/*
 * Passes a hit to the linked health element at double damage, tagged as a head kill: 30 becomes
 * 60.
 */
using Assets.Scripts.SniperCity;

public class DamageHead : Damageable
{
    #region Fields

    public HealthElement healthElement;

    #endregion

    public override void Hit(int damage)
    {
        healthElement.ReceiveDamage(damage * 2, Kill.Head);
    }
}
