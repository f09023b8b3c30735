/*
 * Keeps a stack of UIViews whose bottom entry is the top-level view, and that entry is never
 * popped. OpenView and OpenPreviousView close the current view's tooltip, GUI and objects, change
 * the stack and start the camera. The new top view's objects and GUI come up in
 * OnCameraMoveFinished once the camera reports ZoomFinished. Each view's GUI prefabs are
 * instantiated once under a per-view parent and are afterwards only switched on and off. A
 * right-click, the back button and a mission end each go back one view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    /// Drives the dalneria view stack: each opened view disables the previous view's objects
    /// and GUI, moves the camera, and enables its own objects once the camera arrives.
    /// </summary>
    public class DalneRiaUIManager : MonoBehaviour
    {
        private const string DefaultBackButtonPrefabPath =
            "Prefabs/GUI/BackButton";

        /// <summary>
        /// OnDestroy clears this, so the next read of Instance searches the scene again or builds a
        /// new manager.
        /// </summary>
        private static DalneRiaUIManager _instance;

        private DalneRiaCamera _cameraMover;

        public UIButton backButtonPrefab;

        private UIButton _backButton;

        public UIView topLevelView;

        public UnityEngine.Transform guiParent;

        private VehicleObjectTooltip _tooltip;

        private System.Collections.Generic.Stack<UIView> _viewStack;

        private System.Collections.Generic.Dictionary<UIView, UnityEngine.Transform> _guiObjects =
            new System.Collections.Generic.Dictionary<UIView, UnityEngine.Transform>();

        private UIRoot _uiRoot;

        public static DalneRiaUIManager Instance
        {
            get { return _instance ?? FindOrCreateInstance(); }
        }

        /// <summary>
        /// Looks for a manager already in the scene first. Only when none exists does it create a
        /// GameObject that carries a fresh one.
        /// </summary>
        private static DalneRiaUIManager FindOrCreateInstance()
        {
            _instance =
                FindObjectOfType(typeof (DalneRiaUIManager))
                    as DalneRiaUIManager;

            if (_instance != null)
            {
                return _instance;
            }

            var newObject = new GameObject("_UI Manager");

            _instance = newObject.AddComponent<DalneRiaUIManager>();

            return _instance;
        }

        /// <summary>
        /// The stack is built on first read, with the topLevelView field as its bottom entry.
        /// OpenPreviousView never pops below that entry, so Peek always has a view to return.
        /// </summary>
        private UIView CurrentView
        {
            get
            {
                if (_viewStack == null)
                {
                    _viewStack = new System.Collections.Generic.Stack<UIView>();
                    _viewStack.Push(topLevelView);
                }

                return _viewStack.Peek();
            }
        }

        /// <summary>
        /// When no view is assigned, this creates an orbiting top-level view without a back button
        /// on this object, so code that adds to the top level always has a target.
        /// </summary>
        private UIView TopLevelView
        {
            get
            {
                if (topLevelView == null)
                {
                    topLevelView = gameObject.AddComponent<UIView>();
                    topLevelView.cameraMode = UIView.CameraMode.Orbit;
                    topLevelView.hideBackButton = true;
                }

                return topLevelView;
            }
        }

        public VehicleObjectTooltip Tooltip
        {
            get
            {
                if (_tooltip == null)
                {
                    CreateTooltip();
                }

                return _tooltip;
            }
        }

        public UIRoot UIRoot
        {
            get
            {
                _uiRoot = _uiRoot ?? FindObjectOfType(typeof (UIRoot)) as UIRoot;

                return _uiRoot;
            }
        }

        /// <summary>
        /// Reopening the current view does nothing. The back button is hidden at once for views
        /// that want none, but showing it waits until the camera arrives. The old view must be
        /// closed before the push, because CloseCurrentView acts on whatever view is on top.
        /// </summary>
        public void OpenView(UIView view)
        {
            if (view == CurrentView)
            {
                return;
            }

            if (view.hideBackButton)
            {
                HideBackButton();
            }

            CloseCurrentView();

            _viewStack.Push(view);
            SetCamera(view);
        }

        /// <summary>
        /// The object is live straight away only while the top-level view is current. Otherwise it
        /// is enabled along with that view in OnCameraMoveFinished.
        /// </summary>
        public void AddToTopLevelView(UIObject obj)
        {
            TopLevelView.objects.Add(obj);
            obj.Enabled = CurrentView == topLevelView;
        }

        /// <summary>
        /// Combine must run first, because AddToDefaultGUI may instantiate every top-level prefab,
        /// and that list then already includes the new view's prefabs.
        /// </summary>
        public void AddToTopLevelView(UIView view)
        {
            TopLevelView.Combine(view);
            AddToDefaultGUI(view);

            if (CurrentView == topLevelView)
            {
                view.EnableObjects();
            }
            else
            {
                view.DisableObjects();
            }
        }

        protected virtual void Awake()
        {
            // Every camera move and the check in Update rely on this component. If it is missing,
            // only an error is logged.
            _cameraMover = Camera.main.GetComponent<DalneRiaCamera>();

            if (_cameraMover == null)
            {
                Debug.LogError(
                    "Main camera is missing DalneRiaCamera component");
            }

            MissionControl.MissionEndPressed += OnMissionEndPressed;
        }

        private void OnMissionEndPressed(
            MissionActionManager.MissionEndInfo info)
        {
            OpenPreviousView();
        }

        protected virtual void Start()
        {
            RegisterEventHandlers();
            // The camera starts at the top-level view, which the stack already holds, so the view
            // comes up as on arrival; Start runs after every Awake, so its objects exist.
            OnCameraMoveFinished(null);
        }

        protected virtual void OnDestroy()
        {
            UnregisterEventHandlers();
            MissionControl.MissionEndPressed -= OnMissionEndPressed;
            _instance = null;
        }

        protected virtual void Update()
        {
            // Going back is blocked while the camera is still moving, so a view cannot be left
            // before it has come up.
            if (Input.GetKeyDown(KeyCode.Mouse1) && !_cameraMover.Moving)
            {
                OpenPreviousView();
            }
        }

        private void RegisterEventHandlers()
        {
            // Removing the handlers first keeps a repeated call from subscribing them twice.
            UnregisterEventHandlers();

            _cameraMover.ZoomStarted += OnCameraMoveStarted;
            _cameraMover.ZoomFinished += OnCameraMoveFinished;
        }

        private void UnregisterEventHandlers()
        {
            _cameraMover.ZoomStarted -= OnCameraMoveStarted;
            _cameraMover.ZoomFinished -= OnCameraMoveFinished;
        }

        private void OnCameraMoveStarted(Transform newPosition)
        {
        }

        /// <summary>
        /// Acts on the view that is on top of the stack when the camera arrives, which is the one
        /// OpenView or OpenPreviousView has just selected.
        /// </summary>
        private void OnCameraMoveFinished(Transform newPosition)
        {
            if (!CurrentView.hideBackButton)
            {
                ShowBackButton();
            }

            CurrentView.EnableObjects();
            OpenGUI(CurrentView);
        }

        private void OnBackButtonClicked()
        {
            OpenPreviousView();
        }

        private void CreateTooltip()
        {
            _tooltip = MonoSingleton<TooltipManager>.Instance.Tooltip.GetComponent<VehicleObjectTooltip>();
        }

        /// <summary>
        /// Falls back to the prefab loaded from Resources at DefaultBackButtonPrefabPath when no
        /// prefab is assigned.
        /// </summary>
        private UIButton BackButtonPrefab
        {
            get
            {
                if (backButtonPrefab != null)
                {
                    return backButtonPrefab;
                }

                var prefab =
                    Resources.Load(DefaultBackButtonPrefabPath) as GameObject;

                return prefab.GetComponent<UIButton>();
            }
        }

        /// <summary>
        /// The button is built once and then reused, so later calls only reactivate it. Its local
        /// scale and rotation are reset after it is parented to guiParent.
        /// </summary>
        private void ShowBackButton()
        {
            if (_backButton != null)
            {
                _backButton.gameObject.SetActive(true);
                return;
            }

            _backButton = Instantiate(BackButtonPrefab) as UIButton;

            _backButton.transform.parent = guiParent;
            _backButton.transform.localScale = Vector3.one;
            _backButton.transform.localRotation = Quaternion.identity;

            EventDelegate.Add(_backButton.onClick, OnBackButtonClicked);
        }

        private void HideBackButton()
        {
            if (_backButton == null)
            {
                return;
            }

            _backButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// With only the top-level view left, there is nothing to go back to. If the pop leaves
        /// only that view, the back button is hidden.
        /// </summary>
        public void OpenPreviousView()
        {
            if (_viewStack.Count == 1)
            {
                return;
            }

            CloseCurrentView();

            _viewStack.Pop();

            if (_viewStack.Count == 1)
            {
                HideBackButton();
            }

            SetCamera(CurrentView);
        }

        /// <summary>
        /// The tooltip is unlocked and hidden before the view's GUI and objects are switched off.
        /// </summary>
        private void CloseCurrentView()
        {
            Tooltip.Unlock();
            Tooltip.Hide();

            CloseGUI(CurrentView);
            CurrentView.DisableObjects();
        }

        /// <summary>
        /// Orbit views need no camera position and simply resume orbiting. A fixed view without a
        /// position logs an error, and the camera stays where it is.
        /// </summary>
        private void SetCamera(UIView view)
        {
            if (view.cameraMode == UIView.CameraMode.Orbit)
            {
                _cameraMover.ResumeOrbit();
                return;
            }

            if (view.cameraPosition == null)
            {
                Debug.LogError(
                    "UIView " + view.name +
                    " doesn't have a camera position set",
                    view
                );

                return;
            }

            _cameraMover.MoveToTarget(view.cameraPosition);
        }

        /// <summary>
        /// If a view's GUI parent already exists, it is only reactivated, so each view's prefabs
        /// are instantiated just once.
        /// </summary>
        private void OpenGUI(UIView view)
        {
            if (_guiObjects.ContainsKey(view))
            {
                _guiObjects[view].gameObject.SetActive(true);
                return;
            }

            var parent = CreateGUIParent(view);

            foreach (var guiObject in view.guiPrefabs)
            {
                InstantiateGUIPrefab(guiObject, parent);
            }

            _guiObjects.Add(view, parent);
        }

        private void AddToDefaultGUI(UIView view)
        {
            if (!_guiObjects.ContainsKey(TopLevelView))
            {
                var parent = CreateGUIParent(TopLevelView);
                _guiObjects.Add(TopLevelView, parent);
                // The parent is new, so it takes all the top-level prefabs, not only the view's
                // (Combine has already added those to them).
                view = TopLevelView;
            }

            var topLevelGUIParent = _guiObjects[TopLevelView];

            foreach (var guiObject in view.guiPrefabs)
            {
                InstantiateGUIPrefab(guiObject, topLevelGUIParent);
            }
        }

        private void CloseGUI(UIView view)
        {
            Transform parent;

            if (_guiObjects.TryGetValue(view, out parent))
            {
                parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the UIRoot transform when no guiParent is set. The new parent takes UIRoot's layer
        /// and a zeroed local transform, so it sits at guiParent's origin at unit scale.
        /// </summary>
        private Transform CreateGUIParent(UIView view)
        {
            if (guiParent == null)
            {
                guiParent = UIRoot.transform;
            }

            var parent = new GameObject(view.name + " GUI").transform;
            parent.parent = guiParent;
            parent.gameObject.layer = UIRoot.gameObject.layer;

            parent.localPosition = Vector3.zero;
            parent.localRotation = Quaternion.identity;
            parent.localScale = Vector3.one;

            return parent;
        }

        /// <summary>
        /// Unity keeps the world pose when a parent is assigned. The prefab's local position,
        /// rotation and scale are therefore copied afterwards, so the copy sits under the new
        /// parent as it did in the prefab. A failed instantiation logs an error and returns null.
        /// </summary>
        private GameObject InstantiateGUIPrefab(
            GameObject prefab, Transform parent)
        {
            var obj = Instantiate(prefab) as GameObject;

            if (obj == null)
            {
                Debug.LogError("Failed to instantiate GUI prefab", this);
                return null;
            }

            obj.layer = UIRoot.gameObject.layer;

            var prefabTransform = prefab.transform;

            var objTransform = obj.transform;
            objTransform.parent = parent;
            objTransform.localPosition = prefabTransform.localPosition;
            objTransform.localRotation = prefabTransform.localRotation;
            objTransform.localScale = prefabTransform.localScale;

            return obj;
        }
    }
}
