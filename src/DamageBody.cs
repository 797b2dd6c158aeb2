/*
 * Passes a hit to the linked health element at full damage, tagged as a body kill.
 */
using Assets.Scripts.SniperCity;

public class DamageBody : Damageable
{
    #region Fields

    public HealthElement healthElement;

    #endregion

    public override void Hit(int damage)
    {
        healthElement.ReceiveDamage(damage, Kill.Body);
    }
}
