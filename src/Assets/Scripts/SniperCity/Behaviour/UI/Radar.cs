using Assets.Scripts.SniperCity.Behaviour.Managers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    /// <summary>
    /// Shows one blip per living enemy within Range (world units), placed as the player faces and
    /// scaled so that Range reaches Radius (radar pixels).
    /// </summary>
    public class Radar : MonoBehaviour
    {
        public GameObject Blip;
        public float Range = 100f;
        public float Radius = 100f;

        private Transform _player;
        private HealthElement[] _enemies;
        private RectTransform[] _blips;

        /// <summary>
        /// Runs after LevelManager has spawned the level, while every enemy is alive and so found.
        /// </summary>
        public void Initialize()
        {
            _player = FindObjectOfType<PlayerManager>().transform;
            _enemies = FindObjectsOfType<HealthElement>();
            _blips = new RectTransform[_enemies.Length];
            for (int i = 0; i < _enemies.Length; i++)
            {
                GameObject b = Instantiate(Blip);
                b.transform.SetParent(transform);
                _blips[i] = b.GetComponent<RectTransform>();
            }
        }

        public void Detected()
        {
            for (int i = 0; i < _enemies.Length; i++)
            {
                // Measured on the horizontal plane: x to the player's right, y ahead. Ahead is
                // taken across right and up, so looking up or down does not shrink it.
                Vector3 offset = _enemies[i].transform.position - _player.position;
                float x = Vector3.Dot(offset, _player.right);
                float y = Vector3.Dot(offset, Vector3.Cross(_player.right, Vector3.up));

                _blips[i].gameObject.SetActive(_enemies[i].gameObject.activeSelf && x * x + y * y <= Range * Range);
                _blips[i].anchoredPosition = new Vector2(x, y) * (Radius / Range);
            }
        }
    }
}
