/*
 * Scope zoom slider that resets to its minimum on each enable and forwards every value change to
 * handlers added by SetScopeHandler, which adds one more listener per call.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Scope : MonoBehaviour
    {
        public Slider Zoom;

        private void OnEnable()
        {
            Zoom.value = Zoom.minValue;
        }

        public void SetScopeHandler(UnityAction<float> scopeHandler)
        {
            Zoom.onValueChanged.AddListener(scopeHandler);
        }
    }
}
