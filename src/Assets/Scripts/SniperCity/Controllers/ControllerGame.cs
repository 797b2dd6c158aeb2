/*
 * Holds scene-level game state in a singleton. It counts kills against the expected enemy total,
 * raycasts from the screen centre to find targets, and relays enemy fire and game-end results to
 * subscribers. The instance outlives scene loads, so ResetEnemyCount and SetEnemyCount must be
 * called for each new game before kills are reported. DetectedTarget stores the last hit, which
 * BloodFX then uses for its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Controllers
{
    public class ControllerGame
    {
        public static event Action gameInitialized;

        private static readonly ControllerGame _instance = new ControllerGame();
        public Action<Finished> OnFinishedGame;
        public Action<float> OnEnemyShooting;

        private int _enemyCount;

        private bool _isHit;
        private Ray _ray;
        private RaycastHit _hit;

        private Damageable _damageable;

        /// <summary>
        /// Keyed by enemy id; Dictionary.Add throws if the same id is reported dead twice.
        /// </summary>
        private Dictionary<int, Kill> _deadEnemy;

        private ControllerGame()
        {
            _deadEnemy = new Dictionary<int, Kill>();
            _enemyCount = 0;
        }

        public static ControllerGame GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can't change the stored kills.
        /// </summary>
        public List<Kill> Kills { get { return _deadEnemy.Values.ToList(); } }

        public void FinishInit()
        {
            if (gameInitialized != null)
            {
                gameInitialized();
            }
        }

        public void ResetEnemyCount()
        {
            _enemyCount = 0;
            _deadEnemy.Clear();
        }

        public void SetEnemyCount(int count)
        {
            _enemyCount = count;
        }

        public void BloodFX(ParticleSystem blood)
        {
            // Uses the point from the most recent DetectedTarget call, so that call must come
            // first.
            blood.transform.position = _hit.point;
            blood.Play();
        }

        public Damageable DetectedTarget(float length, LayerMask layer)
        {
            _damageable = null;

            // Integer division centres the ray; a 1080×1920 screen aims at pixel (540, 960).
            _ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
            _isHit = Physics.Raycast(_ray, out _hit, length, layer);

            if (_isHit && _hit.collider != null)
            {
                _damageable = _hit.collider.GetComponent<Damageable>();
            }

            return _damageable;
        }

        public void EnemyDie(int id, Kill kill)
        {
            _deadEnemy.Add(id, kill);

            // Ends the game once the kill count equals the expected count. With 30 levels, Level
            // 28 gives EnemysDead and Level 29, the last, gives Complete.
            if (_deadEnemy.Count == _enemyCount)
            {
                if (MainController.GetInstance().Level + 1 < Config.GetInstance().Levels.Length)
                {
                    FinishedGame(Finished.EnemysDead);
                }
                else
                {
                    FinishedGame(Finished.Complete);
                }
            }
        }

        public void EnemyShoot(float damage)
        {
            if (OnEnemyShooting != null)
            {
                OnEnemyShooting(damage);
            }
        }

        public void FinishedGame(Finished finished)
        {
            if (OnFinishedGame != null)
            {
                OnFinishedGame(finished);
            }
        }
    }
}
