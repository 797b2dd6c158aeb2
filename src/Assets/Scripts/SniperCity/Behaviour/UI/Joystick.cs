using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    /// <summary>
    /// Touch area that turns the view; Position is how far the touch moved this frame.
    /// </summary>
    public class Joystick : MonoBehaviour, IDragHandler
    {
        private Vector2 _position;

        public Vector2 Position { get { return _position; } }

        public void OnDrag(PointerEventData eventData)
        {
            _position += eventData.delta;
        }

        private void LateUpdate()
        {
            // GameManager reads Position in Update, so it is cleared after each frame.
            _position = Vector2.zero;
        }
    }
}
