using System;

using UnityEngine;

namespace SaveGameSystem.GUI
{
    /// <summary>
    /// This class handles the loading window.
    /// </summary>
    public class LoadMenu : MonoBehaviour
    {
        private const string PrefabPath = "Prefabs/GUI/LoadMenu";

        /// <summary>
        /// This event is triggered whenever a load menu was opened
        /// </summary>
        public static event Action<LoadMenu> Opened;

        /// <summary>
        /// This event is triggered whenever the load menu has been closed
        /// </summary>
        public static event Action<LoadMenu> Closed;

        /// <summary>
        /// A static flag set by Open and Close; closing the window any other way leaves it
        /// unchanged.
        /// </summary>
        public static bool IsOpen = false;

        public UIButton loadButton;
        public UIButton cancelButton;

        private SaveSlotList _slotList;

        private static LoadMenu _current;
        private static GameObject _prefab;

        /// <summary>
        /// Loaded lazily and cached. If the prefab is missing, the error is logged and null is
        /// returned on each access, and the load is retried on each access.
        /// </summary>
        private static GameObject MenuPrefab
        {
            get
            {
                if (_prefab == null)
                {
                    _prefab = Resources.Load<GameObject>(PrefabPath);

                    if (_prefab == null)
                    {
                        Debug.LogError("Could not load prefab " + PrefabPath);
                    }
                }

                return _prefab;
            }
        }

        /// <summary>
        /// Opens the load menu.
        /// </summary>
        /// <param name="parent">The parent for the menu.</param>
        public static LoadMenu Open(Transform parent)
        {
            // Instantiates only when there is no live instance; a destroyed instance clears
            // _current in OnDestroy.
            if (_current == null)
            {
                // Create GameObject from prefab
                var obj = Instantiate(MenuPrefab) as GameObject;

                if (obj == null)
                {
                    Debug.LogError("Failed to instantiate prefab");
                    return null;
                }

                // Get the GUI instance from the game object
                _current = obj.GetComponentInChildren<LoadMenu>();
            }

            IsOpen = true;
            // Moves the window under the caller's parent on every open, so the same instance can
            // appear under different menus.
            Reparent(_current.transform, parent);
            _current.gameObject.SetActive(true);

            if (Opened != null)
            {
                Opened(_current);
            }

            return _current;
        }

        /// <summary>
        /// Hide the load menu.
        /// </summary>
        public static void Close()
        {
            if (_current != null)
            {
                IsOpen = false;
                _current.gameObject.SetActive(false);

                if (Closed != null)
                {
                    Closed(_current);
                }
            }
        }

        /// <summary>
        /// Adopts an instance that is already in a scene, so the static Close works even if Open
        /// was never called.
        /// </summary>
        protected virtual void Awake()
        {
            // Save a reference if we don't have one.
            // This is needed because Close is a static method.
            if (_current == null)
            {
                _current = this;
            }

            FindRequiredComponents();

            RegisterEventHandlers();
        }

        protected virtual void OnDestroy()
        {
            if (_current == this)
            {
                _current = null;
            }

            EventDelegate.Remove(loadButton.onClick, OnLoadClicked);
            EventDelegate.Remove(cancelButton.onClick, OnCancelClicked);
        }

        /// <summary>
        /// Escape closes whichever window is current, through the static Close.
        /// </summary>
        protected virtual void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Close();
            }
        }

        private void RegisterEventHandlers()
        {
            EventDelegate.Add(loadButton.onClick, OnLoadClicked);
            EventDelegate.Add(cancelButton.onClick, OnCancelClicked);
        }

        private void UnregisterEventHandlers()
        {
            EventDelegate.Remove(loadButton.onClick, OnLoadClicked);
            EventDelegate.Remove(cancelButton.onClick, OnCancelClicked);
        }

        private void OnCancelClicked()
        {
            Close();
        }

        /// <summary>
        /// Triggered when the Load button is clicked
        /// </summary>
        private void OnLoadClicked()
        {
            // Load the save if a slot is selected
            int slot = _slotList.SelectedSlot;

            // A negative value means no slot is selected. Empty slots are ignored too, and both
            // cases are logged only.
            if (slot < 0)
            {
                Debug.Log("No slot selected");
            }
            else if (!_slotList.SlotContainsSave())
            {
                Debug.Log("Slot does not contain save");
            }
            else
            {
                LoadingController.LoadSave(slot);
            }
        }
        
        private void FindRequiredComponents()
        {
            if (!Toolkit.AreAllAttributesNotNull(loadButton, cancelButton))
            {
                Debug.LogError("Missing some editor fields", this);
            }

            _slotList = GetComponentInChildren<SaveSlotList>();

            if (_slotList == null)
            {
                Debug.LogError("Could not locate slot list in children", this);
            }
        }

        // NGUI fails to properly reparent UI so we have to do it manually.
        private static void Reparent(Transform target, Transform parent)
        {
            var pos = target.localPosition;
            var scale = target.localScale;
            var rot = target.localRotation;
            target.parent = parent;
            target.localScale = scale;
            target.localRotation = rot;
            target.localPosition = pos;
        }
    }
}
