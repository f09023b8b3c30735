/*
 * Shows a localized tooltip through the shared TooltipManager while the pointer rests on this
 * object. Hover events come from a MouseEventSource that Awake reuses or adds. Hover start runs a
 * coroutine that waits the manager's tooltipDelay and then shows the text looked up by key and
 * sheet. Hover end stops that coroutine and hides the tooltip, and ShowNow shows the text at once.
 */
using System.Collections;
using UnityEngine;

namespace DalneRia.UI {
    public class ShowTooltipText : MonoBehaviour {
        public string key;
        public LocalizationSheets.Sheet sheet;

        private MouseEventSource _mouseEvents;

        public bool IsTooltipShown {
            get { return TooltipManager.Instance.Tooltip.IsVisible; }
        }

        public void ShowNow() {
            // Stopping the pending coroutine first keeps it from showing the same text again when
            // its wait ends.
            StopCoroutine("ShowTooltipAfterDelay");
            TooltipManager.Instance.ShowTooltip(Language.Get(key, LocalizationSheets.Get(sheet)));
        }

        private void Awake() {
            _mouseEvents = GetComponent<MouseEventSource>() ?? gameObject.AddComponent<MouseEventSource>();
        }
                
        private void Start() {
            RegisterEventHandlers();
        }

        private void OnEnable() {
            // When the object is re-enabled with the pointer already over it, no new hover-start
            // event arrives, so the delay is started here.
            if (_mouseEvents.IsHovered) {
                OnHoverStarted();
            }
        }

        private void OnDestroy() {
            UnregisterEventHandlers();
        }

        private void RegisterEventHandlers() {
            // Removing first means a repeated call still leaves each handler subscribed once.
            UnregisterEventHandlers();
            _mouseEvents.HoverStarted += OnHoverStarted;
            _mouseEvents.HoverEnded += OnHoverEnded;
        }

        private void UnregisterEventHandlers() {            
            _mouseEvents.HoverStarted -= OnHoverStarted;
            _mouseEvents.HoverEnded -= OnHoverEnded;
        }

        private void OnHoverStarted() {
            // Started by name so that StopCoroutine with the same string can cancel it.
            StartCoroutine("ShowTooltipAfterDelay");
        }

        private void OnHoverEnded() {
            StopCoroutine("ShowTooltipAfterDelay");
            TooltipManager.Instance.HideTooltip();
        }

        private IEnumerator ShowTooltipAfterDelay() {
            yield return new WaitForSeconds(TooltipManager.Instance.tooltipDelay);
            TooltipManager.Instance.ShowTooltip(Language.Get(key, LocalizationSheets.Get(sheet)));
        }
    }
}
