using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    /// The shared tooltip: a window that follows the pointer while it is shown. Subclasses fill it
    /// through Text and call ContentChanged when its size changes.
    /// </summary>
    public class Tooltip : MonoBehaviour
    {
        /// <summary>
        /// Offset from the pointer, in screen pixels.
        /// </summary>
        public Vector2 pointerOffset = new Vector2(16f, -16f);

        public bool IsVisible
        {
            get { return gameObject.activeSelf; }
        }

        /// <summary>
        /// Puts the text on the first label below the tooltip.
        /// </summary>
        public virtual string Text
        {
            set
            {
                UILabel label = GetComponentInChildren<UILabel>();
                if (label != null)
                {
                    label.text = value;
                }
                ContentChanged();
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
            FollowPointer();
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        protected virtual void Update()
        {
            FollowPointer();
        }

        /// <summary>
        /// Places the tooltip again for its new content.
        /// </summary>
        protected void ContentChanged()
        {
            FollowPointer();
        }

        private void FollowPointer()
        {
            Camera uiCamera = UICamera.mainCamera;
            if (uiCamera == null)
            {
                return;
            }
            Vector3 screen = Input.mousePosition + new Vector3(pointerOffset.x, pointerOffset.y, 0f);
            Vector3 position = uiCamera.ScreenToWorldPoint(screen);
            position.z = transform.position.z;
            transform.position = position;
        }
    }
}
