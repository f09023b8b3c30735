using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    /// Shows that an object is under the pointer. While disabled it shows nothing and ignores
    /// ActivateHighlight.
    /// </summary>
    public abstract class Highlighter : MonoBehaviour
    {
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (!value)
                {
                    DeactivateHighlight();
                }
            }
        }

        public void ActivateHighlight()
        {
            if (_enabled)
            {
                ShowHighlight(true);
            }
        }

        public void DeactivateHighlight()
        {
            ShowHighlight(false);
        }

        protected abstract void ShowHighlight(bool show);
    }
}
