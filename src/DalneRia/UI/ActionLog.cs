using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DalneRia.UI
{
    /// <summary>
    ///   Displays a log of logged actions
    /// </summary>
    [ExecuteInEditMode]
    public class ActionLog : MonoBehaviour
    {
        #region Editor fields

        /// <summary>
        ///   The parent that contents will be added to as children
        /// </summary>
        public Transform contentParent;

        /// <summary>
        ///   The object that will be instantiated for a new action log 
        ///   entry.
        /// </summary>
        public Transform logItemPrefab;
        #endregion

        /// <summary>
        ///   Keeps track of the log entries
        /// </summary>
        private Queue<UILabel> _logItems;

        /// <summary>
        ///   Callback for logging an action
        /// </summary>
        private static event Action<string> ActionLogged;

        /// <summary>
        ///   Log an action that has occured
        /// </summary>
        /// <param name="action">The action that occurred</param>
        public static void LogAction(string action)
        {
            // The event is static, so a message is shared by every live ActionLog. It is silently
            // dropped when none has subscribed.
            if (ActionLogged != null)
                ActionLogged(action);
        }

        /// <summary>
        ///   The maximum number of actions that will be shown at any time.
        /// </summary>
        public int numberOfActionsShown = 5;

        /// <summary>
        ///   The space between each log entry
        /// </summary>
        public int spaceBetweenEntries = 5;

        private void Awake()
        {
            // Subscribing to a static event ties this instance's lifetime to it. OnDestroy must
            // undo it, or destroyed logs keep receiving entries.
            ActionLogged += CreateLogEntry;
            // The queue is sized to the display limit read at Awake, so later inspector changes
            // only affect the trimming check.
            _logItems = new Queue<UILabel>(numberOfActionsShown);

            MissionControl.MissionEndPressed += OnMissionEndPressed;
        }

        private void OnDestroy()
        {
            // This unsubscribes from both static events so they do not keep references to a
            // destroyed object.
            ActionLogged -= CreateLogEntry;
            MissionControl.MissionEndPressed -= OnMissionEndPressed;
        }

        /// <summary>
        ///   Called when the mission is ended via mission control
        /// </summary>
        private void OnMissionEndPressed(MissionActionManager.MissionEndInfo info)
        {
            // Once the mission ends, the log is hidden rather than destroyed, so its subscriptions
            // stay in place until OnDestroy.
            gameObject.SetActive(false);
        }

        /// <summary>
        ///   Creates a log entry given an action description
        /// </summary>
        /// <param name="action">The action description</param>
        private void CreateLogEntry(string action)
        {
            //Instantiate the prefab as a child of the parent and get 
            //the label component.
            Transform logItem = InstantiateLogEntry();

            // A failed instantiation has already been logged, so the action is simply not shown.
            if (logItem == null)
                return;

            UILabel label = FindLabelComponent(logItem.gameObject);

            // The instance was already destroyed when its label was missing, so nothing is left
            // behind.
            if (label == null)
                return;

            //Set the action description on the label component.
            label.text = action;

            //Keep track of the log entry and update the content layout.
            AddToQueue(label);
            // Positions are recalculated after enqueueing, so the new entry and the trimmed queue
            // are laid out together.
            UpdatePositions();
        }

        /// <summary>
        ///   Instantiates the given log entry prefab as a child of the
        ///   parent.
        /// </summary>
        /// <returns>
        ///   A reference to the instantiated prefab.
        /// </returns>
        private Transform InstantiateLogEntry()
        {
            // Instantiate the prefab
            var logItem = Instantiate(logItemPrefab) as Transform;

            if (logItem == null)
            {
                Debug.LogError("Failed to instantiate log entry prefab", this);
                return null;
            }

            // We can't just do this in a constructor, since parenting must be
            // done after instantiation.
            logItem.parent = contentParent;

            // Ensure transform values are set to the prefab values.
            logItem.localScale = logItemPrefab.localScale;
            // Parenting changes local values, so the prefab's local position, rotation and scale
            // are reapplied after it.
            logItem.localPosition = logItemPrefab.localPosition;
            logItem.localRotation = logItemPrefab.localRotation;

            return logItem;
        }

        /// <summary>
        ///   Finds the label component of the specified object or its
        ///   children.
        /// </summary>
        /// <param name="go">
        ///   The game object that will be searched.
        /// </param>
        /// <returns>
        ///   The UILabel component or null if it could not be found.
        /// </returns>
        private UILabel FindLabelComponent(GameObject go)
        {
            // Find the label
            var label = go.GetComponentInChildren<UILabel>();

            if (label == null)
            {
                Debug.LogError(
                    "Log entry prefab is missing UILabel component", this);
                // The orphaned instance is destroyed here, so a prefab without a label leaves no
                // stray object.
                Destroy(go.gameObject);
                return null;
            }

            return label;
        }

        /// <summary>
        ///   Adds the given item to the log queue.
        /// </summary>
        /// <param name="item">
        ///   The log item to be added to the queue.
        /// </param>
        private void AddToQueue(UILabel item)
        {
            // While the queue is full, the oldest entry is dropped before the new one is added,
            // keeping at most numberOfActionsShown entries (one when that is zero).
            while (_logItems.Count > 0 && _logItems.Count >= numberOfActionsShown)
            {
                // Remove oldest log entry
                UILabel oldest = _logItems.Dequeue();
                Destroy(oldest.gameObject);
            }

            // Add new entiry
            _logItems.Enqueue(item);
        }

        /// <summary>
        ///   Updates the position of all items in the action log.
        /// </summary>
        private void UpdatePositions()
        {
            var offset = 0;
            
            // Entries are visited from newest to oldest, so the newest sits lowest. With label
            // heights of 20 and spacing of 5, the y values are 20, 45, 70 and so on.
            foreach (var label in _logItems.Reverse())
            {
                // Update offset by label height
                offset += label.height;

                // Set position
                var t = label.transform;
                var local = t.localPosition;
                // Only y is changed, so x and z keep their prefab values.
                t.localPosition = new Vector3(local.x, offset, local.z);

                // Add margin
                offset += spaceBetweenEntries;
            }
        }
    }
}
