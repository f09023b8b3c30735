using System;
using System.Collections.Generic;
using System.Diagnostics;
using DalneRia.Actions;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace DalneRia.UI
{
    /// <summary>
    ///   Displays a list of vehicle actions as a grid of button.
    /// </summary>
    public class ActionMenu : MonoBehaviour, IActionSelector
    {
        /// <summary>
        ///   A list of the actions currently displayed by the action menu.
        /// </summary>
        private readonly List<ActionEntry> _actions = new List<ActionEntry>();

        #region Editor fields

        /// <summary>
        /// A prefab object representing an action button.
        /// </summary>
        public UILabel actionButtonPrefab;
        
        /// <summary>
        /// The transform containing the grid that will display the actions.
        /// </summary>
        public UIGrid actionGrid;

        #endregion

        /// <summary>
        ///   Gets the number of actions displayed by the action menu
        /// </summary>
        public int ActionCount
        {
            // This counts entries, including any whose button failed to instantiate.
            get { return _actions.Count; }
        }

        /// <summary>
        ///   Gets a value indicating if the action menu is currently empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return ActionCount == 0; }
        }

        /// <summary>
        ///   Occurs when an action in the menu was triggered.
        /// </summary>
        public event Action ActionTriggered;

        /// <summary>
        ///   Initializes the action menu UI.
        /// </summary>
        protected virtual void Awake()
        {
            if (actionButtonPrefab == null)
                Debug.LogError("Missing Action Button prefab!", this);

            // If no grid has been specified, try to locate a component in the 
            // children. If that fails, null will be assigned.
            if (actionGrid == null)
                actionGrid = GetComponentInChildren<UIGrid>();
            // The grid is forced to a vertical layout regardless of the inspector setting.
            actionGrid.arrangement = UIGrid.Arrangement.Vertical;
        }

        /// <summary>
        ///   Adds the given action to the action menu.
        /// </summary>
        public void AddAction(VehicleAction action)
        {
            // Create a "{name} ({cost})" string if the cost is greater than 
            // zero. Otherwise, only use the name.
            var costString = action.Cost > 0 ? " (" + action.Cost + ")" : string.Empty;

            // Instantiate the button prefab, labelled with the action's text.
            GameObject button = CreateButtonObject(Language.Get(action.Name, LocalizationSheets.Get(VehicleAction.localizationSheet)), costString);

            // Add an action entry to the list of actions
            var entry = new ActionEntry
            {
                Name = action.Name,
                Button = button,
                Action = CreateTrigger(action.Invoke)
            };

            // The entry is stored before being wired, so RemoveAction can find it by name.
            _actions.Add(entry);

            // Link the EventDelegate to a UIButton (if one is present) so we 
            // can perform the action when the button is tapped.
            var uiButton = button.GetComponent<UIButton>();

            // A prefab without a UIButton still shows a label, but tapping it triggers nothing.
            if (uiButton != null)
                EventDelegate.Add(uiButton.onClick, entry.Action);

            // Reposition the action menu
            Reposition();
        }

        /// <summary>
        ///   Removes a selector from the action menu
        /// </summary>
        /// <param name="actionName">The name of the selector</param>
        public void RemoveAction(string actionName)
        {
            // Only the first entry with a matching name is removed. Duplicate names need one call
            // each.
            int index = _actions.FindIndex(entry => entry.Name == actionName);
            
            if (index < 0)
                return;

            RemoveFromGrid(_actions[index].Button);
            _actions.RemoveAt(index);
            Reposition();
        }

        /// <summary>
        ///   Removes all actions from the action menu
        /// </summary>
        public void ClearActions()
        {
            foreach (var entry in _actions)
                RemoveFromGrid(entry.Button);
            
            _actions.Clear();
            Reposition();
        }

        /// <summary>
        ///   Removes a button from the action menu
        /// </summary>
        private static void RemoveFromGrid(GameObject button)
        {
            // The button is deactivated first, because Destroy only takes effect at the end of the
            // frame and the button would otherwise stay visible and clickable until then.
            button.gameObject.SetActive(false);
            Destroy(button);
        }

        /// <summary>
        /// Instantiates the button prefab to be used as a selector in the 
        /// action menu.
        /// </summary>
        /// <param name="label">The name displayed.</param>
        /// <param name="cost">The cost of the selector (if any).</param>
        /// <returns></returns>
        private GameObject CreateButtonObject(string label, string cost)
        {
            // Each button is a copy of the label prefab. A UIButton, if the prefab has one, is
            // looked up on the copy by AddAction.
            var button = Instantiate(actionButtonPrefab) as UILabel;

            if (button == null)
            {
                Debug.LogError(
                    "Failed to instantiate action menu button from prefab");
                return null;
            }

            // Apply values from instance to the prefab
            button.text = label + cost;

            // We can't just do these things in a constructor, since parenting 
            // must be done after instantiation.
            button.transform.parent = actionGrid.transform;

            // Ensure transform values are set to the prefab values.
            button.transform.localScale = actionButtonPrefab.transform.localScale;
            button.transform.localPosition = actionButtonPrefab.transform.localPosition;
            button.transform.localRotation = actionButtonPrefab.transform.localRotation;

            return button.gameObject;
        }

        /// <summary>
        ///   Creates an callback wrapper containing the given action.
        /// </summary>
        /// <param name="action">The action to wrap</param>
        private EventDelegate.Callback CreateTrigger(Action action)
        {
            return () =>
            {
                // The action runs before ActionTriggered fires, so listeners see its effects.
                action();
                if (ActionTriggered != null)
                    ActionTriggered();
            };
        }

        /// <summary>
        ///   Updates the grids positions of the action menu.
        /// </summary>
        private void Reposition()
        {
            // This sets NGUI's flag, so the layout is redone on the grid's next update, not
            // immediately.
            actionGrid.repositionNow = true;
        }

        /// <summary>
        ///   An entry in the action menu
        /// </summary>
        private struct ActionEntry
        {
            /// <summary>
            ///   The name of the action
            /// </summary>
            public string Name;

            /// <summary>
            ///   A reference to the button representing the action
            /// </summary>
            public GameObject Button;

            /// <summary>
            ///   A event delegate containing the action to invoke
            /// </summary>
            public EventDelegate.Callback Action;
        }
    }
}
