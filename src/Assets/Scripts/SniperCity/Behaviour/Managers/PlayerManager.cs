using Assets.Scripts.SniperCity.Controllers;
using RAIN.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    /// <summary>
    /// Holds player health and aim rotation, and handles death and deactivation.
    /// </summary>
    public class PlayerManager : MonoBehaviour
    {
        #region Fields

        public float Health = 100;

        private float _sensitivity;

        private float _currentX;
        private float _currentY;

        private Quaternion _xRotation;
        private Quaternion _yRotation;
        private Quaternion _initRotation;

        #endregion

        /// <summary>
        /// Initializes sensitivity and inital rotation.
        /// </summary>
        public void Initialize()
        {
            _sensitivity = Config.GetInstance().Settings.Sensitivity;
            // Taken after LevelManager has placed the player, so aiming is relative to the level's
            // start pose.
            _initRotation = transform.rotation;
        }
        /// <summary>
        /// Sets the rotation.
        /// </summary>
        /// <param name="position">Difference between last position and current position of the touch.</param>
        public void SetRotation(Vector2 position)
        {
            // Input accumulates: yaw is unbounded and pitch is held within 60 degrees either way.
            _currentX += position.x * _sensitivity;
            _currentY += position.y * _sensitivity;
            _currentY = Mathf.Clamp(_currentY, -60, 60);
		
            _xRotation = Quaternion.AngleAxis(_currentX, Vector3.up);
            // Turns about Vector3.left, so positive values tilt the view up.
            _yRotation = Quaternion.AngleAxis(_currentY, Vector3.left);

            // Pitch turns about the already yawed axis, so the view never rolls.
            transform.rotation = _initRotation * (_xRotation * _yRotation);
        }
        /// <summary>
		/// Sets the damage to player.
        /// </summary>
		/// <param name="damage">Damage.</param>
		/// <param name="healthBar">Healthbar of player.</param>
        public void SetDamage(float damage, Slider healthBar)
        {
            Health -= damage;
            // The bar runs from 0 to 1: 100 health hit by 30 shows 0.7, and anything below zero
            // shows 0.
            healthBar.value = Health < 0 ? 0f : Health / 100f;
            if (Health <= 0)
            {
                PlayerDie();
            }
        }
        /// <summary>
        /// When player dies calls FinishedGame methode from contrller game.
        /// </summary>
        public void PlayerDie()
        {
            ControllerGame.GetInstance().FinishedGame(Finished.PlayerDie);
        }
        /// <summary>
        /// Finishes the game by deactivation player during the time waiting.
        /// </summary>
        public void DeactivatePlayer()
        {
            // Stops the player's RAIN entity, then notifies listeners on sniperChannel.
            GetComponentInChildren<EntityRig>().Entity.DeactivateEntity();
            CommunicationManager.Instance.Broadcast("sniperChannel", "sniper", null);
        }
    }
}
