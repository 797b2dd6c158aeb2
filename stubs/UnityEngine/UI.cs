// Stand-in for Unity's UI widgets, events and the drag handler that the touch input reaches.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            _calls.ToList().ForEach(c => c());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            _calls.ToList().ForEach(c => c(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class CanvasRenderer
    {
        private float _alpha = 1f;
        private float _from;
        private float _to = 1f;
        private float _duration;
        private float _elapsed;

        public float GetAlpha()
        {
            return _alpha;
        }

        internal void Fade(float alpha, float duration)
        {
            _from = _alpha;
            _to = alpha;
            _duration = duration;
            _elapsed = 0f;
            Step(0f);
        }

        internal void Step(float delta)
        {
            _elapsed += delta;
            _alpha = _elapsed >= _duration ? _to : Mathf.Lerp(_from, _to, _elapsed / _duration);
        }
    }

    public class Image : Behaviour
    {
        private bool _ignoreTimeScale;

        public Sprite sprite;

        public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer();

        /// <summary>
        /// Reaches the alpha once the duration has passed.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            _ignoreTimeScale = ignoreTimeScale;
            canvasRenderer.Fade(alpha, duration);
        }

        private void Update()
        {
            canvasRenderer.Step(_ignoreTimeScale ? Time.fixedDeltaTime : Time.deltaTime);
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            canvasRenderer = new CanvasRenderer();
        }
    }

    public class Slider : Selectable
    {
        private float _value;
        private float _minValue;
        private float _maxValue = 1f;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.value = _value;
            }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.value = _value;
            }
        }

        /// <summary>
        /// Held within minValue and maxValue; a change raises onValueChanged.
        /// </summary>
        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(value, _minValue, _maxValue);
                if (v != _value)
                {
                    _value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> _toggles = new List<Toggle>();

        internal override void OnCloned()
        {
            base.OnCloned();
            _toggles = new List<Toggle>();
        }
    }

    public class Toggle : Selectable
    {
        private bool _isOn;
        private ToggleGroup _group;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                {
                    _group._toggles.Remove(this);
                }
                _group = value;
                if (_group != null)
                {
                    _group._toggles.Add(this);
                }
            }
        }

        /// <summary>
        /// Turning one toggle of a group on turns the others off, with their events.
        /// </summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                if (value && _group != null)
                {
                    foreach (Toggle other in _group._toggles.Where(t => t != this).ToList())
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        /// <summary>
        /// A plain field in this stub, so setting it raises no event; Unity's Dropdown raises
        /// onValueChanged when its value is set.
        /// </summary>
        public int value;
    }
}
