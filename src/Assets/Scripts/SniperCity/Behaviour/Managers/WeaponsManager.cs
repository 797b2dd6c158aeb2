using System;
using System.Collections;
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    /// <summary>
    /// Selects, equips, zooms and fires the current weapon, and applies the hits of its shots.
    /// </summary>
    public class WeaponsManager : MonoBehaviour
    {
        #region Fields

        public Action OnWeaponUpdate;

        [Header("Weapon")]
        public Transform      ParentWeapons;
		public Transform      Position;
        public Weapon[]       Weapons;
		public string         ShowLayer;
		public string         HideLayer;

        [Header("Other")]
        public ParticleSystem Blood;
        public LayerMask      LayerToHit;
        public HeadshotHandler HeadshotHandler;

        private int _zoomValue;
        private Weapon _weapon;

        #endregion

        #region Params

        public Weapon Weapon { get { return _weapon; } }

        #endregion
        /// <summary>
        /// Initializes zoom value and updates weapon
        /// </summary>
        public void Initialize()
        {
            _zoomValue = 0;
            UpdateWeapon();
        }
        /// <summary>
        /// Hides the weapon by changing culling mask of the weapon's camera.
        /// </summary>
        public void HideWeapon()
        {
            _weapon.WeaponCamera.cullingMask = GetLayerMask(HideLayer);
        }
        /// <summary>
        /// Shows the weapon by changing culling mask of the weapon's camera.
        /// </summary>
        public void ShowWeapon()
        {
            _weapon.WeaponCamera.cullingMask = GetLayerMask(ShowLayer);
        }
        /// <summary>
        /// Updates current weapon depending on the sald by player on shop.
        /// </summary>
        public void UpdateWeapon()
        {
            // The previous weapon goes back under ParentWeapons at its origin.
            if (_weapon != null)
            {
                _weapon.transform.SetParent(ParentWeapons);
                _weapon.transform.localPosition = Vector3.zero;
                _weapon = null;
            }

            // Only the weapon whose Id matches the inventory's current one stays active.
            ActiveWeapon();
            _weapon = Weapon.CreateWeapon(Config.GetInstance().Inventory.Current.Id);
            _weapon.transform.SetParent(Position);
            _weapon.transform.localPosition = Vector3.zero;

            // Replaces any previous handler rather than adding another.
            _weapon.OnShoot = OnShootHandler;

            // Null during Initialize, since GameManager assigns it afterwards.
            if (OnWeaponUpdate != null)
                OnWeaponUpdate();
        }
        /// <summary>
        /// It manages zoom mode.
        /// </summary>
        /// <param name="multiplicity">Value of the mode.</param>
        public void ScopeHandler(float multiplicity)
        {
            // The slider value is truncated to a zoom index; each index passed is one zoom step.
            while (_zoomValue < (int)multiplicity)
            {
                _weapon.ZoomIn();
                _zoomValue++;
            }
            while (_zoomValue > (int)multiplicity)
            {
                _weapon.ZoomOut();
                _zoomValue--;
            }
        }
        /// <summary>
        /// Fires the weapon, in case of empty cartidge and zero ammo shows OutOfAmmo panel.
        /// </summary>
        public void FireWeapon()
        {
            // Ends the game only when both the loaded cage and the reserve ammo are empty.
            if (Weapon.CurrentCage <= 0 && Weapon.Ammo <= 0)
            {
                ControllerGame.GetInstance().FinishedGame(Finished.OutOfAmmo);
            }
            else
            {
                Weapon.Fire();
            }
        }

        private void OnShootHandler()
        {
            // Targets are tested up to the main camera's far clip distance, on LayerToHit only.
            Damageable result = ControllerGame.GetInstance().DetectedTarget(Camera.main.farClipPlane, LayerToHit);

            // Matches exact types, so subclasses of DamageBody or DamageHead receive no hit.
            if (result != null && result.GetType() == typeof(DamageBody))
            {
                ControllerGame.GetInstance().BloodFX(Blood);
                result.Hit((int)_weapon.Damage);
            }
            else if (result != null && result.GetType() == typeof(DamageHead))
            {
                // Head damage is held back until the slow-motion clip ends.
                StartCoroutine(ShowHeadshotClip(HeadshotHandler, result));
            }
        }
        /// <summary>
        /// This methode fires coroutine headshot mode.
        /// </summary>
        /// <returns>The headshot clip.</returns>
        /// <param name="handler">Handler.</param>
        /// <param name="result">Result.</param>
        private IEnumerator ShowHeadshotClip(HeadshotHandler handler, Damageable result)
        {
            handler.ShowHeadshot(result.transform.position);
            // Waits until HeadshotHandler ends the clip and releases the camera.
            while (handler.PresentCamera.IsPresent)
            {
                yield return null;
            }
            ControllerGame.GetInstance().BloodFX(Blood);
            result.Hit((int)_weapon.Damage);
        }
        /// <summary>
        /// Sets the weapon.
        /// </summary>
        private void ActiveWeapon()
        {
            for (int i = 0; i < Weapons.Length; i++)
            {
                if (Weapons[i].Id.Equals(Config.GetInstance().Inventory.Current.Id))
                {
                    Weapons[i].gameObject.SetActive(true);
                }
                else
                {
                    Weapons[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Gets the layer mask.
        /// </summary>
        private int GetLayerMask(string layerName)
        {
            // Makes a one-bit mask for that layer, so layer 8 gives 256 and the weapon camera
            // renders only that layer.
            return 1 << LayerMask.NameToLayer(layerName);
        }
    }
}
