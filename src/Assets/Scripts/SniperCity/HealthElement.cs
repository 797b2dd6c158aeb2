using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// An enemy's health, on the enemy's root; the enemy dies once, when it reaches 0.
    /// </summary>
    public class HealthElement : MonoBehaviour
    {
        public int Health = 100;

        public void ReceiveDamage(int damage, Kill kill)
        {
            // A dead enemy takes no more hits, since EnemyDie throws on a repeated id.
            if (Health <= 0)
            {
                return;
            }

            Health -= damage;
            if (Health <= 0)
            {
                // Leaves play first, since EnemyDie can end the level.
                gameObject.SetActive(false);
                ControllerGame.GetInstance().EnemyDie(gameObject.GetInstanceID(), kill);
            }
        }
    }
}
