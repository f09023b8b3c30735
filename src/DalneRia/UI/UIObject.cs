/*
 * Makes a scene object selectable. It gives the object a collider, an outline highlighter and a
 * MouseEventSource, highlights it while it is hovered, and passes mouse events to overridable
 * handlers. Whether the object is live combines the requested Enabled value with its access
 * controllers, and this is re-evaluated whenever one of them changes status. Objects start
 * disabled at the end of Awake, and UIView or the UI manager switches them on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DalneRia.UI
{
    public class UIObject : MonoBehaviour, IHighlightable
    {
        /// <summary>
        /// Optional other object to act on. When it is unset, the component's own GameObject is
        /// used.
        /// </summary>
        public GameObject uiGameObject;

        public List<UIObjectAccessController> accessControllers =
            new List<UIObjectAccessController>();

        protected GameObject _gameObject;
        protected MouseEventSource _mouseEvents;
        private Highlighter[] _highlighters = new Highlighter[0];

        /// <summary>
        /// Holds the effective state. _requestedEnabledStatus keeps what callers asked for, so it
        /// can be applied again when access changes.
        /// </summary>
        private bool _enabled;
        private bool _requestedEnabledStatus;
        private bool _isHighlighted;

        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }

            // Example: setting Enabled to true while the only controller denies access leaves the
            // object off. When that controller opens, AccessStatusChanged sets Enabled to true
            // again and the object turns on. The highlighters and the mouse collider follow the
            // effective state.
            set
            {
                _requestedEnabledStatus = value;
                _enabled = value && IsAccessible;

                SetHighlight(_enabled);
                _mouseEvents.Enabled = _enabled;
            }
        }

        /// <summary>
        /// With no controllers, access is free; otherwise one controller that allows access is
        /// enough.
        /// </summary>
        public bool IsAccessible
        {
            get
            {
                return accessControllers.Count == 0 ||
                       accessControllers.Any(controller => controller.AllowsAccess);
            }
        }

        public GameObject UIGameObject
        {
            get { return _gameObject; }
        }

        public MouseEventSource MouseEvents
        {
            get { return _mouseEvents; }
        }

        /// <summary>
        /// The collider and the outline highlighter are added only to objects with a renderer.
        /// GetComponents runs after the highlighter is added. Enabled must be set last, because its
        /// setter uses _mouseEvents.
        /// </summary>
        protected virtual void Awake()
        {
            _gameObject = uiGameObject ? uiGameObject : gameObject;

            if (_gameObject.collider == null && _gameObject.renderer)
            {
                _gameObject.AddComponent<MeshCollider>();
            }

            if (_gameObject.GetComponent<ConstantOutlineHighlighter>() == null && _gameObject.renderer)
            {
                _gameObject.AddComponent<ConstantOutlineHighlighter>();
            }

            _mouseEvents = _gameObject.GetComponent<MouseEventSource>();
            if (_mouseEvents == null)
            {
                _mouseEvents = _gameObject.AddComponent<MouseEventSource>();
            }

            _mouseEvents.HoverStarted += OnHoverStarted;
            _mouseEvents.HoverEnded += OnHoverEnded;
            _mouseEvents.MouseDown += OnMouseDown;
            _mouseEvents.MouseUp += OnMouseUp;
            _mouseEvents.Clicked += OnClicked;
            _mouseEvents.DoubleClicked += OnDoubleClicked;

            _highlighters = _gameObject.GetComponents<Highlighter>();
            Enabled = false;
        }

        protected virtual void OnDestroy()
        {
            _mouseEvents.HoverStarted -= OnHoverStarted;
            _mouseEvents.HoverEnded -= OnHoverEnded;
            _mouseEvents.MouseDown -= OnMouseDown;
            _mouseEvents.MouseUp -= OnMouseUp;
            _mouseEvents.Clicked -= OnClicked;
            _mouseEvents.DoubleClicked -= OnDoubleClicked;
            UnregisterEventHandlers();
        }

        /// <summary>
        /// Controllers are subscribed in Start and unsubscribed in OnDestroy.
        /// </summary>
        protected virtual void Start()
        {
            RegisterEventHandlers();
        }

        protected virtual void OnHoverStarted()
        {
            ActivateHighlight();
        }

        protected virtual void OnHoverEnded()
        {
            DeactivateHighlight();
        }

        protected virtual void OnMouseDown(MouseEventSource.MouseButton button)
        {
        }

        protected virtual void OnMouseUp(MouseEventSource.MouseButton button)
        {
        }

        protected virtual void OnClicked(MouseEventSource.MouseButton button)
        {
        }

        protected virtual void OnDoubleClicked(MouseEventSource.MouseButton button)
        {
        }

        /// <summary>
        /// Setting this calls ActivateHighlight or DeactivateHighlight, which also update the flag
        /// read here.
        /// </summary>
        public bool IsHighlighted
        {
            get { return _isHighlighted; }
            set
            {
                if (value)
                {
                    ActivateHighlight();
                }

                else
                {
                    DeactivateHighlight();
                }
            }
        }

        /// <summary>
        /// Hovering turns this on and off. SetHighlight, by contrast, enables or disables the
        /// highlighters themselves to match the object's state.
        /// </summary>
        public void ActivateHighlight()
        {
            _isHighlighted = true;

            foreach (var highlighter in _highlighters)
            {
                highlighter.ActivateHighlight();
            }
        }

        public void DeactivateHighlight()
        {
            _isHighlighted = false;

            foreach (var highlighter in _highlighters)
            {
                highlighter.DeactivateHighlight();
            }
        }

        /// <summary>
        /// Unsubscribing first keeps a repeated call from adding the handler twice.
        /// </summary>
        private void RegisterEventHandlers()
        {
            UnregisterEventHandlers();

            foreach (var accessController in accessControllers)
            {
                accessController.StatusChanged += AccessStatusChanged;
            }
        }

        private void UnregisterEventHandlers()
        {
            foreach (var accessController in accessControllers)
            {
                accessController.StatusChanged -= AccessStatusChanged;
            }
        }

        /// <summary>
        /// The new status is ignored, because IsAccessible is read again through the Enabled
        /// setter.
        /// </summary>
        private void AccessStatusChanged(bool newStatus)
        {
            Enabled = _requestedEnabledStatus;
        }

        private void SetHighlight(bool status)
        {
            foreach (var highlighter in _highlighters)
            {
                highlighter.Enabled = status;
            }
        }
    }
}
