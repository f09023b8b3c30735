/*
 * Groups UIObjects and GUI prefabs under one camera setting, for DalneRiaUIManager to switch on
 * and off together. A left click on the optional trigger object asks the manager to open this
 * view.
 */
using UnityEngine;

namespace DalneRia.UI
{
    [System.Serializable]
    public class UIView : MonoBehaviour
    {
        /// <summary>
        /// Fixed views need cameraPosition, while orbit views ignore it.
        /// </summary>
        public CameraMode cameraMode = CameraMode.Fixed;

        public bool hideBackButton;

        public System.Collections.Generic.List<UIObject> objects =
            new System.Collections.Generic.List<UIObject>();

        public System.Collections.Generic.List<GameObject> guiPrefabs =
            new System.Collections.Generic.List<GameObject>();

        public UnityEngine.Transform cameraPosition;

        public UIObject trigger;

        private DalneRiaUIManager _uiManager;

        public void EnableObjects()
        {
            foreach (var obj in objects)
            {
                obj.Enabled = true;
            }
        }

        public void DisableObjects()
        {
            foreach (var obj in objects)
            {
                obj.Enabled = false;
            }
        }

        /// <summary>
        /// Appends without removing duplicates. The top-level view gathers other views' content
        /// this way.
        /// </summary>
        public void Combine(UIView other)
        {
            objects.AddRange(other.objects);
            guiPrefabs.AddRange(other.guiPrefabs);
        }

        protected virtual void Awake()
        {
            CheckRequiredFields();
        }

        /// <summary>
        /// Subscribing in Start relies on the trigger's Awake having already created its
        /// MouseEventSource.
        /// </summary>
        protected virtual void Start()
        {
            _uiManager = DalneRiaUIManager.Instance;
            RegisterEventHandlers();
        }

        protected virtual void OnDestroy()
        {
            UnregisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            if (trigger != null)
            {
                trigger.MouseEvents.Clicked += TriggerClicked;
            }
        }

        private void UnregisterEventHandlers()
        {
            if (trigger != null)
            {
                trigger.MouseEvents.Clicked -= TriggerClicked;
            }
        }

        /// <summary>
        /// Right and middle clicks are ignored.
        /// </summary>
        private void TriggerClicked(MouseEventSource.MouseButton button)
        {
            if (button == MouseEventSource.MouseButton.Left)
            {
                _uiManager.OpenView(this);
            }
        }

        /// <summary>
        /// This only logs an error. The view still works, and SetCamera later declines to move the
        /// camera to a missing position.
        /// </summary>
        private void CheckRequiredFields()
        {
            if (cameraMode != CameraMode.Orbit && cameraPosition == null)
            {
                Debug.LogError("UIView is missing camera position.", this);
            }
        }

        public enum CameraMode
        {
            Orbit,
            Fixed,
        }
    }
}
