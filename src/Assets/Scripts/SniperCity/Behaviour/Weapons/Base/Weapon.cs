/*
 * Drives a scoped rifle on the main camera: magazine and reserve ammunition, an animation-timed
 * fire/bolt/reload cycle, scope zoom and recoil. Fire calls Shoot, which acts only in Idle and
 * moves the gun into Shoot, Bolt or Reload. Update then runs that state's handler each frame, and
 * each handler returns toward Idle when its Animator clip finishes. Aim, ZoomIn and ZoomOut pick a
 * field of view from Multiplicity that Update eases toward, while Recoil sets a pitch offset that
 * Update decays and FixedUpdate writes onto the camera. OnEnable resets this state, so re-enabling
 * gives a full magazine and an unzoomed view.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons.Base
{
    public abstract class Weapon : MonoBehaviour
    {
        [Header("Animation clip names")]
        public string IdleClipName = "Idle";
        public string ShootClipName = "Shoot";
        public string BoltClipName = "Bolt";
        public string ReloadClipName = "Reload";

        /// <summary>
        /// Invoked once per fired round, before the shoot animation and sound; a press that
        /// triggers a reload does not invoke it.
        /// </summary>
        public Action OnShoot;

        public Camera WeaponCamera;

        /// <summary>
        /// Cage is the magazine size; Ammo is the reserve; a reload takes at most a Cage from it.
        /// </summary>
        public int Cage;
        public int Ammo;
        public float Damage;
        /// <summary>
        /// Animator speed multipliers for the bolt and reload clips; IdleHandler sets the speed
        /// back to 1.
        /// </summary>
        public float BoltSpeed;
        public float ReloadSpeed;

        /// <summary>
        /// Field-of-view targets in degrees, one per zoom step, stepped from index 0 by ZoomIn. An
        /// empty array leaves the target unchanged when aiming.
        /// </summary>
        public int[] Multiplicity;

        public Animator Anim;
        public AudioSource AudioSource;

        [Header("Sound clip names")]
        public AudioClip ShootAudio;
        public AudioClip BoltAudio;
        public AudioClip ReloadAudio;
        public AudioClip ZoomInAudio;
        public AudioClip ZoomOutAudio;

        /// <summary>
        /// Rounds in the magazine. Shoot briefly drives it to -1 to detect an empty magazine before
        /// refilling it.
        /// </summary>
        private int _currentCage;

        private bool _isAim;
        private int _multiplicityIndex;
        private float _targetFieldOfView;
        private float _smooth;

        /// <summary>
        /// Recoil offsets in degrees that Update decays toward zero; the Y value is applied as
        /// camera pitch and the X value as yaw.
        /// </summary>
        private float _totalRecoilY;
        private float _totalRecoilX;

        private enum GunState
        {
            Idle,
            Shoot,
            Bolt,
            Reload,
            Count
        }

        private GunState _gunState;

        private delegate void UpdateDelegate();

        private UpdateDelegate[] _updateDelegates;

        public abstract string Id { get; }

        public int CurrentCage { get { return _currentCage; } }

        private void OnEnable()
        {
            _currentCage = Cage;

            // The field of view is reset before it is read, so the zoom target starts at the
            // default view and not at a leftover zoom.
            Camera.main.ResetFieldOfView();

            _isAim = false;
            _targetFieldOfView = Camera.main.fieldOfView;
            _smooth = 8f;

            _totalRecoilY = 0f;
            _totalRecoilX = 0f;

            _updateDelegates = new UpdateDelegate[(int)GunState.Count];
            _updateDelegates[(int)GunState.Idle] = IdleHandler;
            _updateDelegates[(int)GunState.Shoot] = ShootHandler;
            _updateDelegates[(int)GunState.Bolt] = BoltHandler;
            _updateDelegates[(int)GunState.Reload] = ReloadHandler;

            _gunState = GunState.Idle;
        }

        private void OnDestroy()
        {
            if (_updateDelegates != null)
            {
                for (int i = 0; i < (int)GunState.Count; i++)
                {
                    _updateDelegates[i] = null;
                }
                _updateDelegates = null;
            }
        }

        private void Update()
        {
            if (_updateDelegates[(int)_gunState] != null)
            {
                _updateDelegates[(int)_gunState]();
            }

            if (_isAim && Camera.main != null)
            {
                // Eases toward the target: at 0.02 s per frame the factor is 0.16, so 60° aiming
                // at 20° moves to 53.6° in one frame.
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, _targetFieldOfView,
                    Time.deltaTime * _smooth);
            }

            // Decays each axis toward zero at 2° per second, clamped so it never crosses zero; a
            // -2 pitch kick returns to 0 after one second.
            if (_totalRecoilX != 0f || _totalRecoilY != 0f)
            {
                if (_totalRecoilX >= 0f)
                {
                    _totalRecoilX = Mathf.Clamp(_totalRecoilX - Time.deltaTime * 2f, 0f, float.MaxValue);
                }
                else
                {
                    _totalRecoilX = Mathf.Clamp(_totalRecoilX + Time.deltaTime * 2f, float.MinValue, 0f);
                }
                if (_totalRecoilY >= 0f)
                {
                    _totalRecoilY = Mathf.Clamp(_totalRecoilY - Time.deltaTime * 2f, 0f, float.MaxValue);
                }
                else
                {
                    _totalRecoilY = Mathf.Clamp(_totalRecoilY + Time.deltaTime * 2f, float.MinValue, 0f);
                }
            }
        }

        private void FixedUpdate()
        {
            if (Camera.main != null)
            {
                // Overwrites the camera's local rotation every physics step with only the recoil
                // offsets; a negative X angle tilts the view upward.
                Camera.main.transform.localEulerAngles = new Vector3(_totalRecoilY, _totalRecoilX);
            }
        }

        public static Weapon CreateWeapon(string id)
        {
            Weapon[] weapons = FindObjectsOfType<Weapon>();
            // Searches active Weapon objects in the scene; Single throws unless exactly one has
            // the id.
            return weapons.Single(w => w.Id.Equals(id));
        }

        public virtual void Aim(bool isAim)
        {
            _isAim = isAim;

            if (_isAim)
            {
                // Starts at -1 so the ZoomIn below selects Multiplicity[0] and plays the zoom-in
                // sound.
                _multiplicityIndex = -1;

                ZoomIn();
            }
            else
            {
                // Leaving the scope snaps to 60° at once, and Update stops easing because _isAim
                // is now false.
                Camera.main.fieldOfView = 60f;
            }
        }

        public virtual void Fire()
        {
            Shoot();
        }

        public virtual void Reload()
        {
            // Only logs; the actual reload happens inside Shoot when the magazine is empty.
            print("Reload");
        }

        public virtual void ZoomIn()
        {
            if (_multiplicityIndex < Multiplicity.Length - 1)
            {
                PlayZoomInAudio();

                _multiplicityIndex++;
                _targetFieldOfView = Multiplicity[_multiplicityIndex];
            }
        }

        public virtual void ZoomOut()
        {
            if (_multiplicityIndex > 0)
            {
                PlayZoomOutAudio();

                _multiplicityIndex--;
                _targetFieldOfView = Multiplicity[_multiplicityIndex];
            }
        }

        private void Recoil()
        {
            // Each shot sets, rather than adds, a negative pitch between -1 and -2.5 degrees and
            // clears the yaw.
            _totalRecoilY = UnityEngine.Random.Range(-1f, -2.5f);
            _totalRecoilX = 0f;
        }

        public void PlayShootAudio()
        {
            AudioSource.PlayOneShot(ShootAudio);
        }

        public void PlayBoltAudio()
        {
            AudioSource.PlayOneShot(BoltAudio);
        }

        public void PlayReloadAudio()
        {
            AudioSource.PlayOneShot(ReloadAudio);
        }

        public void PlayZoomInAudio()
        {
            AudioSource.PlayOneShot(ZoomInAudio);
        }

        public void PlayZoomOutAudio()
        {
            AudioSource.PlayOneShot(ZoomOutAudio);
        }

        private void Shoot()
        {
            // Presses during Shoot, Bolt or Reload are ignored, so the fire rate is limited by the
            // animation cycle.
            if (_gunState == GunState.Idle)
            {
                // With Cage 5, the first five presses fire (5→0). The sixth drops the count to -1
                // and reloads instead; with Ammo 3, the magazine becomes 3 and Ammo becomes 0.
                _currentCage--;
                if (_currentCage < 0 && Ammo != 0)
                {
                    // Loads a full Cage, or only what is left when Ammo is smaller.
                    int reload = Mathf.Min(Cage, Ammo);
                    Ammo -= reload;
                    _currentCage = reload;

                    // A controller without a Reload parameter reuses the bolt animation, at
                    // BoltSpeed, as its reload.
                    AnimatorControllerParameter isReload = Anim.parameters.SingleOrDefault(p => p.name == "Reload");
                    if (isReload != null)
                    {
                        Anim.speed = ReloadSpeed;
                        Anim.SetBool("Reload", true);
                        _gunState = GunState.Reload;
                    }
                    else
                    {
                        Anim.speed = BoltSpeed;
                        Anim.SetBool("Bolt", true);
                        _gunState = GunState.Bolt;
                    }

                    PlayReloadAudio();
                }
                else if (_currentCage >= 0 && Ammo >= 0)
                {
                    if (OnShoot != null)
                        OnShoot();

                    Anim.SetBool("Shoot", true);
                    _gunState = GunState.Shoot;

                    PlayShootAudio();

                    Recoil();
                }
            }
        }

        private void IdleHandler()
        {
            Anim.speed = 1f;
        }

        private void BoltHandler()
        {
            // A state ends only when its clip is the current layer-0 state, no transition is
            // running, and the clip has played through once (normalizedTime ≥ 1).
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Bolt"))
            {
                if (!Anim.IsInTransition(0))
                {
                    if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                    {
                        Anim.SetBool("Bolt", false);
                        _gunState = GunState.Idle;
                    }
                }
            }
        }

        private void ReloadHandler()
        {
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
            {
                if (!Anim.IsInTransition(0))
                {
                    if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                    {
                        Anim.SetBool("Reload", false);
                        _gunState = GunState.Idle;
                    }
                }
            }
        }

        private void ShootHandler()
        {
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
            {
                if (!Anim.IsInTransition(0))
                {
                    if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                    {
                        // A finished shot always chains into the bolt cycle with its sound, and
                        // only the bolt's end returns the gun to Idle.
                        Anim.speed = BoltSpeed;
                        Anim.SetBool("Bolt", true);
                        Anim.SetBool("Shoot", false);
                        _gunState = GunState.Bolt;

                        PlayBoltAudio();
                    }
                }
            }
        }
    }
}
