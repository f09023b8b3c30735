using System.Collections;
using UnityEngine;

namespace CALRILIO
{
    /// <summary>
    /// Shows the shared tooltip with this object's text once the pointer has rested on it for the
    /// manager's delay, or at once through ShowNow; leaving hides it. The mouse events are those of
    /// the object it is given.
    /// </summary>
    public class ShowTooltip : MonoBehaviour
    {
        public string text = string.Empty;

        private MouseEventSource _mouseEvents;

        public MouseEventSource MouseEvents
        {
            get { return _mouseEvents; }
            set
            {
                UnregisterEventHandlers();
                _mouseEvents = value;
                if (_mouseEvents != null)
                {
                    _mouseEvents.HoverStarted += OnHoverStarted;
                    _mouseEvents.HoverEnded += OnHoverEnded;
                }
            }
        }

        public void ShowNow()
        {
            StopCoroutine("ShowAfterDelay");
            TooltipManager.Instance.ShowTooltip(text);
        }

        private void OnDestroy()
        {
            UnregisterEventHandlers();
        }

        private void UnregisterEventHandlers()
        {
            if (_mouseEvents != null)
            {
                _mouseEvents.HoverStarted -= OnHoverStarted;
                _mouseEvents.HoverEnded -= OnHoverEnded;
            }
        }

        private void OnHoverStarted()
        {
            if (enabled)
            {
                StartCoroutine("ShowAfterDelay");
            }
        }

        private void OnHoverEnded()
        {
            StopCoroutine("ShowAfterDelay");
            TooltipManager.Instance.HideTooltip();
        }

        private IEnumerator ShowAfterDelay()
        {
            yield return new WaitForSeconds(TooltipManager.Instance.tooltipDelay);
            TooltipManager.Instance.ShowTooltip(text);
        }
    }
}
