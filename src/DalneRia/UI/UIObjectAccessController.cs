/*
 * Gates access to UIObjects. A change of AllowsAccess plays an optional open or close sound and
 * raises StatusChanged, and UIObject re-evaluates its enabled state on that event.
 */
using System;
using UnityEngine;

namespace DalneRia.UI
{
    public class UIObjectAccessController : MonoBehaviour
    {
        private bool _allowsAccess;

        public event Action<bool> StatusChanged;

        public bool playSound;

        public MusicManager.Sound openSound;

        public MusicManager.Sound closeSound;
        /// <summary>
        /// A disabled controller always reports that access is allowed. Setting the same value
        /// again neither plays a sound nor raises the event.
        /// </summary>
        public virtual bool AllowsAccess
        {
            get { return _allowsAccess || !enabled; }
            set
            {
                if (value != _allowsAccess)
                {
                    _allowsAccess = value;
                    PlaySound(value);
                    OnStatusChanged();
                }
            }
        }

        protected virtual void OnStatusChanged()
        {
            if (StatusChanged != null)
            {
                StatusChanged(AllowsAccess);
            }
        }

        protected void PlaySound(bool isOpen)
        {
            if (!playSound)
            {
                return;
            }

            MonoSingleton<MusicManager>.Instance.PlayUISound(isOpen ? this.openSound : this.closeSound);
        }
    }
}
